/*
 * Resets a competition segment to its start-list state. ClearSegment resets the status fields,
 * empties the message lists, unlocks the officials and clears the results. It then clears the ODF
 * version numbers held in the run cache. If the cache reports this segment as the running one, its
 * point-to-beat is cleared and the state machine is interrupted. Result entries are kept but
 * emptied for short segments or when onlyClear is set; otherwise they are removed.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Clock;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.CompetitionManagement.Services.Segment
{
    public class SegmentClearer : ISegmentClearer
    {
        /// <summary>
        /// Both properties are assigned from outside and must be set before ClearSegment is called,
        /// or its calls on them throw.
        /// </summary>
        public IRunSegmentCache RunSegmentCache { get; set; }
        public IStateMachine StateMachine { get; set; }

        /// <summary>
        /// With onlyClear true, a segment that is not short keeps its competitor result entries,
        /// but their program data is wiped.
        /// </summary>
        public void ClearSegment(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment, bool onlyClear)
        {
            segment.ResultStatus = ResultStatus.StartList;
            segment.OdfMessages.Clear();
            segment.PdfMessages.Clear();
            segment.SegmentStatus = MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus.Unscheduled;
            segment.ActualStartTime = null;
            UnlockSegmentJudges(segment);
            ClearResults(segment, onlyClear);
            // This takes no segment argument, so the cached version numbers are cleared whichever
            // segment was reset.
            RunSegmentCache.ClearOdfVersionNumbers();
        }

        public void ClearSegment(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            ClearSegment(segment, false);
        }

        private void ClearResults(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment, bool onlyClear)
        {
            // Compares against the cache's segment ID, so a segment that is not running leaves the
            // cache and state machine untouched.
            if (segment.Id == RunSegmentCache.GetSegmentId())
            {
                RunSegmentCache.ClearPointToBeat();
                StateMachine.Interrupt();
            }
            if (segment.IsShortSegment() || onlyClear)
            {
                foreach (var result in segment.CompetitorResults)
                {
                    result.ExecutedProgram.Judgements.Clear();
                    result.ExecutedProgram.Deductions.Clear();
                    result.ExecutedProgram.Units.Clear();
                    result.ExecutedProgram.Duration = System.TimeSpan.Zero;
                    result.ExecutedProgram.StartTime = null;
                    result.ExecutedProgram.WarmupTime = System.TimeSpan.Zero;
                    result.ExecutedProgram.SkaterFinished = null;
                    result.ExecutedProgram.Bonus = decimal.Zero;
                    result.ExecutedProgram.VarietyBonus = decimal.Zero;
                    result.ExecutedProgram.SkaterOnIce = null;
                    result.ExecutedProgram.StartRecording = null;
                    result.ExecutedProgram.ScoringDone = false;
                    result.Status = PerformanceStatus.Active;
                    result.CompetitorResultRankLegacy = null;
                    // Only competitors that are a Team carry a team rank; other competitors skip
                    // this step.
                    var team = result.Entry.Competitor as Team;
                    if (team != null)
                    {
                        team.TeamRankLegacy = null;
                    }
                }

                if (segment.IsShortSegment())
                {
                    // This affects only the first free segment of the parent category, and the
                    // null-conditional skips it when there is none.
                    segment.ParentCategory.Segments.FirstOrDefault(x => x.IsFreeSegment())?.CompetitorResults.Clear();
                }
            }
            else
            {
                // Removes the entries themselves, so the segment is left with no competitor
                // results.
                segment.CompetitorResults.Clear();
            }
        }

        private static void UnlockSegmentJudges(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            foreach (var officialInSegment in segment.Officials)
            {
                officialInSegment.LockJudgeFromStartNumber = 0;
            }
        }
    }
}
