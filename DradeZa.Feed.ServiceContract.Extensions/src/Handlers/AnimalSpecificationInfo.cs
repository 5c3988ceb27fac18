/*
 * Labels an AnimalSpecification with its Description alone, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class AnimalSpecificationInfo : IAdditionalInfo<AnimalSpecification>
    {
        public AnimalSpecificationInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(AnimalSpecification message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Description;
            // A null or empty Description is returned as is; the calling handler falls back to the
            // runtime type's full name only for null.
            return displayName;
        }

    }
}
