/*
 * Labels a BaseLight as Color-Counter-state, where state is ON or OFF from IsOn, or null for a
 * null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseLightInfo : IAdditionalInfo<BaseLight>
    {
        public BaseLightInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseLight message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var state = message.IsOn ? "ON" : "OFF";
            var color = message.Color;
            var displayName = color + "-" + message.Counter + "-" + state;
            // For Color "RED", Counter 3 and IsOn true the label is "RED-3-ON"; a null Color
            // leaves "-3-ON".
            return displayName;
        }

    }
}
