/*
 * Formats an StfTime as its TimeStampUTC value converted to text by interpolation, which applies
 * the current culture to formattable values. A null message gives null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class StfTimeInfo : IAdditionalInfo<StfTime>
    {
        public StfTimeInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(StfTime message)
        {
            if (message == null)
            {
                return null;
            }
            var value = $"{message.TimeStampUTC}";

            return value;
        }
    }
}
