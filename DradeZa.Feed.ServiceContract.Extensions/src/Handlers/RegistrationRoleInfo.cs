/*
 * Formats a RegistrationRole for display as its Name, with no repository lookups. A null message
 * gives null, and so does a message with a null Name.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class RegistrationRoleInfo : IAdditionalInfo<RegistrationRole>
    {
        public RegistrationRoleInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(RegistrationRole message)
        {
            if (message == null)
            {
                return null;
            }
            var result = message.Name;

            return result;
        }
    }
}
