/*
 * Labels a Country with the label of its Name alone, found through a nested AdditionalInfoHandler
 * using the same repository.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class CountryInfo : IAdditionalInfo<Country>
    {
        private readonly IAdditionalInfoRepository _repository;
        public CountryInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Country message)
        {
            if (message == null)
            {
                return null;
            }

            // A null Name returns null here, which a calling handler then replaces with this
            // type's full name.
            var handler = new AdditionalInfoHandler(_repository);
            var name = handler.GetDisplayName(message.Name);

            //default
            var displayName = name;
            return displayName;
        }

    }
}
