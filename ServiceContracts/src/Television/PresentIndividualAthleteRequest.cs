/*
 * Identifies one competitor by identifier, start number and segment id; no request base.
 */
namespace ServiceContracts.Television
{
    public class PresentIndividualAthleteRequest
    {
        public int CompetitorIdentifier { get; set; }
        public int StartNumber { get; set; }
        public int SegmentId { get; set; }
    }
}
