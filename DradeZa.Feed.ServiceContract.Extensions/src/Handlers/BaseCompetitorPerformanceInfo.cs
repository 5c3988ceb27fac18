/*
 * Gives a BaseCompetitorPerformance message a display name, which is the full name of its runtime
 * type, so a derived message shows its own type name.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseCompetitorPerformanceInfo : IAdditionalInfo<BaseCompetitorPerformance>
    {
        public BaseCompetitorPerformanceInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseCompetitorPerformance message)
        {
            // A null message yields null rather than a type name.
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.GetType().FullName;
            return displayName;
        }

    }
}
