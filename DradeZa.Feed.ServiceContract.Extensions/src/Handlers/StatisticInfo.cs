/*
 * Labels a Statistic with the full name of its runtime type, namespace included, rather than any
 * value it carries. A null message gives null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class StatisticInfo : IAdditionalInfo<Statistic>
    {
        public StatisticInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(Statistic message)
        {
            if (message == null)
            {
                return null;
            }
            var result = message.GetType().FullName;

            return result;
        }
    }
}
