/*
 * Formats an Rel_Organization_Organization link as the organization's display name then its parent
 * organization's, joined by '-'. Both are resolved through the same organization lookup, and a
 * null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_Organization_OrganizationInfo : IAdditionalInfo<Rel_Organization_Organization>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_Organization_OrganizationInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_Organization_Organization message)
        {
            if (message == null)
            {
                return null;
            }
            // Child first, parent second; swapping these lines reverses the meaning of the output.
            var organization = _repository?.GetOrganizationDisplayName(message.OrganizationId) ?? message.OrganizationId;
            // Unresolved ids appear raw, for example "O1-P1" when neither lookup finds a match.
            var parentOrganization = _repository?.GetOrganizationDisplayName(message.ParentOrganizationId) ?? message.ParentOrganizationId;
            var value = $"{organization}-{parentOrganization}";

            return value;
        }
    }
}
