/*
 * Labels a BaseRunningTime with its Time value as it stands, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseRunningTimeInfo : IAdditionalInfo<BaseRunningTime>
    {
        public BaseRunningTimeInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseRunningTime message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Time;
            // Time is not parsed or reformatted; when it is null the calling handler substitutes
            // the type's full name.
            return displayName;
        }

    }
}
