/*
 * Scoring request with a deduction index, a decimal value, and integer falls-in and falls-out
 * counts.
 */
namespace ServiceContracts.TechnicalPanel
{
    public class DeductionRequest : ScoringDoneRequest
    {
        public int DeductionIndex { get; set; }
        public decimal Value { get; set; }
        public int FallsIn { get; set; }
        public int FallsOut { get; set; }
    }
}
