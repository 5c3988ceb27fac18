using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

// ReSharper disable once CheckNamespace
namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    /// <summary>
    /// Finds the IAdditionalInfo implementation for a message's runtime type by reflection and
    /// returns its display name.
    /// </summary>
    public class AdditionalInfoHandler : IAdditionalInfoHandler
    {
        /// <summary>
        /// Fixed en-GB culture so dates and numbers read the same on every machine.
        /// </summary>
        protected internal static readonly CultureInfo CultureInfo = CultureInfo.GetCultureInfo("en-GB");

        private readonly IAdditionalInfoRepository _repository;

        public AdditionalInfoHandler(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName<TDataTransportType>(TDataTransportType message)
            where TDataTransportType : IDataTransportType
        {
            // Null in gives null out, which lets nested handlers chain on optional fields.
            if (message == null)
            {
                return null;
            }

            //make generic type based on the message type
            var genericType = typeof(IAdditionalInfo<>).MakeGenericType(message.GetType());

            //get the instance type - to be found in this class assembly
            var intanceType = GetType().Assembly.GetTypes().SingleOrDefault(p => p.GetInterfaces().Any(q => q == genericType));

            // With no matching implementation the type's full name is returned.
            if (intanceType == null)
            {
                return message.GetType().FullName;
            }

            //if found get the method with signature of the message type
            var instance = Activator.CreateInstance(intanceType, _repository);
            var method = genericType.GetMethod("GetDisplayName");
            // A null display name from the implementation also falls back to the type's full name.
            return method?.Invoke(instance, new object[] { message }) as string ?? message.GetType().FullName;
        }
    }
}
