/*
 * Formats a ParticipantRole for display as its Name alone, with no repository lookups. A null
 * message gives null, and so does a message whose Name is null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class ParticipantRoleInfo : IAdditionalInfo<ParticipantRole>
    {
        public ParticipantRoleInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(ParticipantRole message)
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
