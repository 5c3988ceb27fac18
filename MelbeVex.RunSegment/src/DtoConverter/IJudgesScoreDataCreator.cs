/*
 * Builds judge data for publishing: JudgeScoreData from a domain Judgement, an Approval looked up
 * by judge id, and a NOC code string.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Publisher;

namespace MelbeVex.RunSegment.DtoConverter
{
    public interface IJudgesScoreDataCreator
    {
        JudgeScoreData CreateJudgeScoreDataFor(Judgement judgement);
        Approval GetApproval(int judgeId);
        string GetNotAvailableNocCode();
    }
}
