using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseCompetitorPerformanceInfo : IAdditionalInfo<Feed.ServiceContract.Action>
    {
        /// <summary>
        /// Takes Action messages, the same type ActionInfo takes, so the handler's SingleOrDefault
        /// lookup finds two matches for Action and throws.
        /// </summary>
        public BaseCompetitorPerformanceInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(Feed.ServiceContract.Action message)
        {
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
