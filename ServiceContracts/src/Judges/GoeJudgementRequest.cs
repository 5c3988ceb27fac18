/*
 * One judge's grade of execution for one element, sent as a string.
 */
namespace ServiceContracts.Judges
{
    public class GoeJudgementRequest : ScoringDoneRequest
    {
        public int ElementIndex { get; set; }
        public string GradeOfExecution { get; set; }
        public int JudgeIndex { get; set; }
    }
}
