/*
 * Labels a BaseRank with its Rank value alone, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseRankInfo : IAdditionalInfo<BaseRank>
    {
        public BaseRankInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseRank message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Rank;
            // Rank is returned without change; if null, the calling handler shows the type's full
            // name instead.
            return displayName;
        }

    }
}
