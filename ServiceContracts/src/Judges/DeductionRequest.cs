/*
 * Deduction at an index for one judge, with an IsSet flag and a decimal value.
 */
namespace ServiceContracts.Judges
{
    public class DeductionRequest : ScoringDoneRequest
    {
        public int DeductionIndex { get; set; }
        public bool IsSet { get; set; }
        public int JudgeIndex { get; set; }
        public decimal Value { get; set; }
    }
}
