/*
 * Formats a WaterCondition for display as its Description, with no repository lookups. A null
 * message gives null, and so does a message whose Description is null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class WaterConditionInfo : IAdditionalInfo<WaterCondition>
    {
        public WaterConditionInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(WaterCondition message)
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
