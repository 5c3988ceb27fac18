/*
 * Sets a competitor status for one competitor result, with an int order id.
 */
namespace ServiceContracts.Events.Segments
{
    public class SetDsqFlagRequest
    {
        public int CompetitorResultId { get; set; }
        public int OrderId { get; set; }
        public CompetitorStatus Status { get; set; }
    }
}
