/*
 * Derives a segment's result status from its progress: whether it is finished or official, whether
 * scoring is under way, and whether the competitor now called is the last of a warm-up group. The
 * finder factory locates the current competitor, and the run-segment cache supplies the selected
 * start-list position when no competitor is current. Both properties must be set before
 * GetResultStatus is used.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using CompetitionResultStatus = MelbeVex.Infrastructure.DomainModel.Competition.ResultStatus;

namespace MelbeVex.Odf.Builder
{
    public class ResultStatus : IResultStatus
    {
        public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }
        public IRunSegmentCache RunSegmentCache { get; set; }
        /// <summary>
        /// The nested choice works as follows. A finished, official segment gives Cancelled when
        /// its own status is Cancelled, otherwise OFFICIAL. A finished but unofficial segment gives
        /// UNOFFICIAL. An unfinished, running segment gives Incomplete when the last of a warm-up
        /// group is done, otherwise Running. Anything else gives Prepared. All three checks run
        /// first, so segmentSchedule must be non-null even for finished segments.
        /// </summary>
        public ResultStatusType GetResultStatus(Segment segment, SegmentSchedule segmentSchedule)
        {
            var isFinished = segment.IsFinished();
            var running = CheckIfRunning(segment, isFinished);
            var lastCompetitionInWarmUpGroupFinished = CheckIfLastInWarmupGroupFinished(segment, segmentSchedule);

            return isFinished ? (segment.IsOfficial() 
                ? segment.ResultStatus == CompetitionResultStatus.Cancelled 
                    ? ResultStatusType.Cancelled 
                    : ResultStatusType.OFFICIAL 
                : ResultStatusType.UNOFFICIAL) 
                : (running 
                    ? lastCompetitionInWarmUpGroupFinished
                        ? ResultStatusType.Incomplete
                        : ResultStatusType.Running 
                    : ResultStatusType.Prepared);
        }
        public ResultStatusType GetStartListResultStatus(Segment segment)
        {
            return ResultStatusType.Prepared;
        }
        /// <summary>
        /// With no current competitor, the selected start-list order id is read as a 1-based index
        /// into the schedule's Times, so id 3 reads entry 2; ids of 0 or less, or past the end,
        /// give false. With a current competitor, its schedule entry is matched by start number. It
        /// counts only when that entry's warm-up position includes the Last flag and its program
        /// scoring is done.
        /// </summary>
        private bool CheckIfLastInWarmupGroupFinished(Segment segment, SegmentSchedule segmentSchedule)
        {
            var competitionOrderList = segmentSchedule.Times;
            var currentCompetitionInSequenceFinder = CompetitorResultFinderFactory.Create(segment);
            var currentCompetitorResult =
                currentCompetitionInSequenceFinder.GetCompetitorResult(SegmentCompetitorResult.Current); //Wer ist jetzt aufgerufen worden
            CompetitorResultFinderFactory.Dispose(currentCompetitionInSequenceFinder);
            if (currentCompetitorResult == null)
            {
                var selectedStartListOrderId = RunSegmentCache.GetSelectedStartListOrderId();
                if (competitionOrderList.Count > selectedStartListOrderId - 1 && selectedStartListOrderId>0)
                {
                    var timeEntry = competitionOrderList[selectedStartListOrderId - 1];
                    return timeEntry.Type == TimeEntry.Types.Warmup || timeEntry.Type == TimeEntry.Types.Warmup;
                }
                return false;

            }
            var competitorInCompetitionOrder = competitionOrderList.FirstOrDefault(dto => dto.StartNumber == currentCompetitorResult.StartNumber);
            
            return competitorInCompetitionOrder != null && competitorInCompetitionOrder.PositionInWarmupGroup.HasFlag(TimeEntry.PositionTypeInWarmupGroup.Last) && currentCompetitorResult.ExecutedProgram.ScoringDone;
        }
        /// <summary>
        /// A segment is running when some scoring exists and it is unfinished, or when no scoring
        /// exists yet but a competitor has been called. A finished segment that has scores gives
        /// false.
        /// </summary>
        private bool CheckIfRunning(Segment segment, bool isFinished)
        {
            if (!segment.NoOneHasScoringDone() && !isFinished)
            {
                return true;
            }
            return segment.NoOneHasScoringDone() && CurrentCompetitorExists(segment);
        }
        private bool CurrentCompetitorExists(Segment segment)
        {
            var currentCompetitionInSequenceFinder = CompetitorResultFinderFactory.Create(segment);
            var currentCompetitorResult =
                currentCompetitionInSequenceFinder.GetCompetitorResult(SegmentCompetitorResult.Current); //Wer ist jetzt aufgerufen worden
            CompetitorResultFinderFactory.Dispose(currentCompetitionInSequenceFinder);
            return currentCompetitorResult != null;
        }
    }
}
