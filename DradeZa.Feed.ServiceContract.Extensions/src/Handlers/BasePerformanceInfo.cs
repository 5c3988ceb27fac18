/*
 * Labels a BasePerformance as "Type: Current (Rank)", with Current formatted in en-GB.
 */
using System;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BasePerformanceInfo : IAdditionalInfo<BasePerformance>
    {
        public BasePerformanceInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BasePerformance message)
        {
            if (message == null)
            {
                return null;
            }

            // Formatting with en-GB keeps a numeric Current such as 9.5 as "9.5" regardless of the
            // current culture.
            var current = String.Format(AdditionalInfoHandler.CultureInfo, "{0}", message.Current);

            //default
            var displayName = String.Format("{0}: {1} ({2})", message.Type, current, message.Rank);
            // Type and Rank are formatted with the current culture; e.g. "T: 9.5 (2)".
            return displayName;
        }

    }
}
