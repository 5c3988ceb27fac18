/*
 * Labels an Organization as its OrganizationTypeKind name, a colon and the label of its Name from
 * a nested AdditionalInfoHandler.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class OrganizationInfo : IAdditionalInfo<Organization>
    {
        private readonly IAdditionalInfoRepository _repository;
        public OrganizationInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Organization message)
        {
            if (message == null)
            {
                return null;
            }

            // The nested lookup carries this repository; type name T and Name label "X" give "T:
            // X", and a null Name gives "T: ".
            var handler = new AdditionalInfoHandler(_repository);
            var name = handler.GetDisplayName(message.Name);

            //default
            var displayName = System.Enum.GetName(typeof(OrganizationTypeKind), message.Type) + ": " + name;
            return displayName;
        }

    }
}
