/*
 * Scoring request pairing an element index with an on/off flag.
 */
namespace ServiceContracts.TechnicalPanel
{
    public class SetSecondHalfRequest : ScoringDoneRequest
    {
        public int Index { get; set; }
        public bool IsSet { get; set; }
    }
}
