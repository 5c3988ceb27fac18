/*
 * Scoring request pairing an element index with an integer fall-in value.
 */
namespace ServiceContracts.TechnicalPanel
{
    public class ElementFallInRequest: ScoringDoneRequest
    {
        public int Index { get; set; }
        public int FallIn { get; set; }
    }
}
