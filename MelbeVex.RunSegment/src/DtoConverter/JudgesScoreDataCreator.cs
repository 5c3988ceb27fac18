/*
 * Builds one judge's status entry. It holds the judge index, the label "Ref" for judge 0, the
 * judge's NOC code or "N/A", the count of component scores and non-null element scores, and an
 * approval state. Approval is derived from the cache's help and confirmation flags and from
 * whether the counts match the expected element and component totals. A lock on the judge for this
 * start number finally overrides it with UpdatePending.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Publisher;
using System.Linq;

namespace MelbeVex.RunSegment.DtoConverter
{
    public class JudgesScoreDataCreator : IJudgesScoreDataCreator
    {
        public IRunSegmentCache Cache { get; set; }
        public ISegmentRuleFactory SegmentRuleFactory { get; set; }
        private const string NOT_AVAILABLE_NOC_CODE = "N/A";

        public JudgeScoreData CreateJudgeScoreDataFor(Judgement judgement)
        {
            var judge = judgement.ParentResult.ParentSegment.GetJudge(judgement.JudgeId);

            var judgeScoreData = new global::ServiceContracts.Publisher.JudgeScoreData
            {
                JudgeIndex = judgement.JudgeId,
                JudgeLabel = (judgement.JudgeId == 0) ? "Ref" : judgement.JudgeId.ToString(),
                JudgeNoc = judge != null ? judge.GetNocCode() : GetNotAvailableNocCode(),
                Components = judgement.SkatingComponents.Count,
                Elements = judgement.GradeOfExecution.Count(execution => execution != null)
            };
            judgeScoreData.JudgeApproval = GetApproval(judgement, judgeScoreData);

            if (judge != null)
            {
                // This check runs after GetApproval, so a locked judge shows UpdatePending even
                // when the state was Help or Complete.
                judgeScoreData.JudgeApproval = judge.IsJudgeLocked(judgement.ParentResult.StartNumber, true) ? Approval.UpdatePending : judgeScoreData.JudgeApproval;
            }

            return judgeScoreData;
        }

        public Approval GetApproval(int judgeId)
        {
            var judgeRequest = Cache.DoesJudgeRequiresHelp(judgeId);
            return judgeRequest ? Approval.Help : Approval.SomethingIsMissing;
        }

        public string GetNotAvailableNocCode()
        {
            return NOT_AVAILABLE_NOC_CODE;
        }

        /// <summary>
        /// The checks run in this order. Help wins first. Next, a count mismatch from a confirmed
        /// judge gives Invalid. Next, an unconfirmed judge gives SomethingIsMissing. Anything else
        /// is Complete. For example, a confirmed judge with 11 element scores against 12 units gets
        /// Invalid, and the same judge unconfirmed gets SomethingIsMissing.
        /// </summary>
        private Approval GetApproval(Judgement judgement, JudgeScoreData result)
        {
            var approval = GetApproval(judgement.JudgeId);

            if (approval == Approval.Help)
            {
                return approval;
            }
            // If ParentResult or ExecutedProgram is null, this is null, and the comparison below
            // treats it as a mismatch.
            var numberOfElements = judgement.ParentResult?.ExecutedProgram?.Units.Count;
            var rule = SegmentRuleFactory.FindRuleFrom(judgement.ParentResult?.ParentSegment);
            // Only components whose factor is above zero count toward the expected total.
            var numberOfComponents = rule.GetSkatingComponentRules().Count(pair => pair.Value.Factor > 0);
            SegmentRuleFactory.Dispose(rule);

            if (result.Elements != numberOfElements
                || result.Components != numberOfComponents)
            {
                if (Cache.HasJudgeConfirmed(judgement.JudgeId))
                {
                    return Approval.Invalid;
                }
            }


            if (!Cache.HasJudgeConfirmed(judgement.JudgeId))
            {
                return Approval.SomethingIsMissing;
            }

            return Approval.Complete;
        }
    }
}
