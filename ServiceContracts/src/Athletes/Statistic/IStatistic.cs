/*
 * Reads and saves competitor statistics; both calls return the statistics in the same response
 * type.
 */
using ServiceContracts.Athletes.Statistic;
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Statistic
{
    public interface IStatistic
    {
        GetStatisticResponse GetStatistic(GetStatisticRequest request);

        GetStatisticResponse SaveStatistic(SaveStatisticRequest request);
    }
}
