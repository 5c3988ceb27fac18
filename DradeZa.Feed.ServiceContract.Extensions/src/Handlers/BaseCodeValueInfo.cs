/*
 * Labels a BaseCodeValue as its Code and Value separated by a colon, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseCodeValueInfo : IAdditionalInfo<BaseCodeValue>
    {
        public BaseCodeValueInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseCodeValue message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Code + ": " + message.Value;
            // Code "H" with Value "12" gives "H: 12"; a null Code leaves just ": 12".
            return displayName;
        }

    }
}
