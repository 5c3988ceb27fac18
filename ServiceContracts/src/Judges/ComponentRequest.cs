/*
 * One judge's score for one component; the score travels as a string.
 */
namespace ServiceContracts.Judges
{
    public class ComponentRequest : ScoringDoneRequest
    {
        public int ComponentIndex { get; set; }
        public int JudgeIndex { get; set; }
        public string Score { get; set; }
    }
}
