/*
 * Holds one competitor's statistics, returned by both read and save.
 */
namespace ServiceContracts.Athletes.Statistic
{
    public class GetStatisticResponse
    {
        public StatisticDto Statistic { get; set; }
    }
}
