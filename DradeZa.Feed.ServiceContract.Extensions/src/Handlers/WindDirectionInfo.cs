/*
 * Formats a WindDirection for display as its Description, with no repository lookups. A null
 * message gives null, and so does a null Description.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class WindDirectionInfo : IAdditionalInfo<WindDirection>
    {
        public WindDirectionInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(WindDirection message)
        {
            if (message == null)
            {
                return null;
            }
            var result = message.Description;

            return result;
        }
    }
}
