/*
 * Formats a WeatherCondition for display as its Description, with no lookups. A null message gives
 * null, and a null Description is returned as null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class WeatherConditionInfo : IAdditionalInfo<WeatherCondition>
    {
        public WeatherConditionInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(WeatherCondition message)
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
