/*
 * Labels a BaseCodeDescription as its Code and Description separated by a colon, or null for a
 * null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseCodeDescriptionInfo : IAdditionalInfo<BaseCodeDescription>
    {
        public BaseCodeDescriptionInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseCodeDescription message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Code + ": " + message.Description;
            // Code "A1" with Description "Final" gives "A1: Final"; a null part is treated as
            // empty, e.g. ": Final".
            return displayName;
        }

    }
}
