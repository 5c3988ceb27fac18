/*
 * Sends statistics to store for the competitor given by kind and int id.
 */
namespace ServiceContracts.Athletes.Statistic
{
    public class SaveStatisticRequest
    {
        public CompetitorType CompetitorType { get; set; }
        public int Identifier { get; set; }
        public StatisticDto Statistic { get; set; }
    }
}
