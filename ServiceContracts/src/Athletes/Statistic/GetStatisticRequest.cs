/*
 * Asks for the statistics of a competitor given by kind and int id.
 */
namespace ServiceContracts.Athletes.Statistic
{
    public class GetStatisticRequest
    {
        public CompetitorType CompetitorType { get; set; }
        public int Identifier { get; set; }
    }
}
