/*
 * Scoring request pairing an element index with a free info string.
 */
namespace ServiceContracts.TechnicalPanel
{
    public class ElementInfoRequest : ScoringDoneRequest
    {
        public int Index { get; set; }
        public string Info { get; set; }
    }
}
