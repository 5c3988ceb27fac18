/*
 * Builds live scoreboard progress records for a segment and sends them through the bus wrapper,
 * keyed by the segment's unit id. PublishProgress assembles one full record per performance. It
 * looks up the rank-1 and rank-3 results and computes the executed program value. It tags judged
 * elements with their review status from the run-segment cache and attaches points-to-beat lists
 * before publishing. The scoreboard screen travels as a detail with type PSCB and code CMD:
 * GetProgressScoreboardScreenNumber reads it back from the published record, and
 * PublishProgressScoreboardScreen rewrites it. RemoveProgress deletes the record by unit id alone.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.TimingScoringFeed.Helper;
using ServiceContracts.Publisher.LiveScores;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Infrastructure.Extensions;
using ScoringFeedProgress = DradeZa.Feed.ServiceContract.Progress;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public class TransportProgress : TransportStateInfoBase, ITransportProgress
    {
        /// <summary>
        /// These two constants mark the scoreboard-screen detail; the lookup, the in-place update
        /// and GetScoreboardDetail all match on both, so they must stay in step.
        /// </summary>
        private const string SCB_CMD = "CMD";
        private const string SCB_TYPE = "PSCB";

        /// <summary>
        /// Both factories must be set before PublishProgress runs; each object created from them is
        /// handed back to the same factory's Dispose once its values have been read.
        /// </summary>
        public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }
        public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        public int GetProgressScoreboardScreenNumber(Segment segment)
        {
            var unitId = GetUnitId(segment);
            var getProgress = BusWrapper.GetProgressById(unitId);
            // Takes the first detail matching both the PSCB type and the CMD code; a null record
            // yields null through the null-conditional and ends in the 0 return.
            var scb = getProgress?.Details.FirstOrDefault(transport => string.Equals(transport.Type, SCB_TYPE) && string.Equals(transport.Code, SCB_CMD));
            if (scb == null)
                return 0;
            // A Pos that does not parse leaves pos at 0, so a non-numeric Pos also returns 0
            // rather than throwing.
            int.TryParse(scb.Pos, out var pos);
            return pos;
        }

        public void PublishProgress(CompetitorResult competitorResult, string competitorStatus, string screenName, int screenNumber, bool pointsToBeatNext = false, string additional = "")
        {
            var segment = competitorResult.ParentSegment;
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            var executedProgram = competitorResult.ExecutedProgram;
            var activeCompetitor = competitorResult.Entry.Competitor;
            // The finder is disposed right after the two rank lookups, so any other rank needed
            // for the record has to be read before that call.
            var resultFinder = CompetitorResultFinderFactory.Create(segment);
            var classifRank1 = resultFinder.GetCompetitorResult(SegmentCompetitorResult.Rank1);
            var rank1Competitor = classifRank1?.Entry.Competitor;
            var classifRank3 = resultFinder.GetCompetitorResult(SegmentCompetitorResult.Rank3);
            var rank3Competitor = classifRank3?.Entry.Competitor;
            CompetitorResultFinderFactory.Dispose(resultFinder);
            var executedProgramCalc = ExecutedProgramCalcFactory.Create(executedProgram);
            var executedProgramValue = executedProgramCalc.GetExecutedProgramValue();
            ExecutedProgramCalcFactory.Dispose(executedProgramCalc);

            // The participant id is resolved from the competitor as it takes part in this segment,
            // using the result's own competitor.
            var participantId = GetParticipantId(competitionSetting, activeCompetitor.GetParticipatingCompetitor(segment, competitorResult.Competitor));

            var judgesElements = GetJudgesElements(competitorResult, executedProgramValue);

            // Keeps only per-element entries and drops the TOTAL row, so REVIEW details are
            // attached to individual elements only; they land in the same entries later added to
            // the result's JudgedElements.
            var elements = judgesElements.Where(transport => string.Equals(transport.Type, "ELEMENT") && !string.Equals(transport.Code, "TOTAL")).ToList();

            var performance = new List<BaseCodeValue>
            {
                GetTechnicalElementScore(executedProgramValue)
            };
            // The cache is indexed at pos - 1, so an element with Pos "3" reads review status
            // index 2. Elements whose Pos does not parse, or whose status is None, get no REVIEW
            // detail.
            foreach (var judgeElement in elements)
                if (int.TryParse(judgeElement.Pos, out var pos))
                {
                    var elementReviewStatus = RunSegmentCache.GetElementReviewStatus(pos - 1);
                    if (elementReviewStatus != ReviewStatus.None)
                    {
                        var detail = new BaseExtension
                        {
                            Type = "ELEMENT",
                            Code = "REVIEW",
                            Value = GetReviewStatus(elementReviewStatus)
                        };
                        judgeElement.Details.Add(detail);
                    }

                }

            // Points needed for first, second and third place for the current performance; each is
            // formatted with ToTsfScoreWithoutZero, and the codes "1" to "3" name the place.
            var toBeatCurrent = RunSegmentCache.GetPointToBeatCurrent();
            var toBeatCurrentFirst = toBeatCurrent.First.ToTsfScoreWithoutZero();
            var toBeatCurrentSecond = toBeatCurrent.Second.ToTsfScoreWithoutZero();
            var toBeatCurrentThird = toBeatCurrent.Third.ToTsfScoreWithoutZero();
            var toBeatCurrentTsfParam = new List<BaseCodeValue>
            {
                new BaseCodeValue { Code = "1", Value = toBeatCurrentFirst },
                new BaseCodeValue { Code = "2", Value = toBeatCurrentSecond },
                new BaseCodeValue { Code = "3", Value = toBeatCurrentThird }
            };
            // A qualification cut-off is added only when a last qualifying rank is set. Its code
            // is that rank passed through ToTsfRank and its value the qualification points, so the
            // list then holds four entries.
            if (toBeatCurrent.LastQualificationRank != 0)
            {
                toBeatCurrentTsfParam.Add(new BaseCodeValue
                {
                    Code = toBeatCurrent.LastQualificationRank.ToTsfRank(),
                    Value = toBeatCurrent.LastQualificationPoints.ToTsfScore()
                });
            }

            // The next competitor's points to beat use the same 1 to 3 coding but never the
            // qualification entry, and are sent only when pointsToBeatNext is true.
            var toBeatNext = RunSegmentCache.GetPointToBeatNext();
            var toBeatNextFirst = toBeatNext.First.ToTsfScoreWithoutZero();
            var toBeatNextSecond = toBeatNext.Second.ToTsfScoreWithoutZero();
            var toBeatNextThird = toBeatNext.Third.ToTsfScoreWithoutZero();
            var toBeatNextTsfParam = new List<BaseCodeValue>
            {
                new BaseCodeValue { Code = "1", Value = toBeatNextFirst },
                new BaseCodeValue { Code = "2", Value = toBeatNextSecond },
                new BaseCodeValue { Code = "3", Value = toBeatNextThird }
            };

            // Progressions are added in the order RANK3, CURRENT, RANK1, followed by one
            // scoreboard detail built from this call's screen arguments.
            var progress = new ScoringFeedProgress { TournamentNodeId = GetUnitId(segment) };

            // RANK3 carries the third-placed competitor and RANK1 the leader; both stay empty
            // when nobody holds that rank yet.
            var current = new BaseCurrent
            {
                Type = BaseCurrentTypeKind.RANK3,
                ParticipantId = GetParticipantId(competitionSetting, rank3Competitor?.GetParticipatingCompetitor(segment, classifRank3.Competitor)),
                TeamId = string.Empty
            };
            progress.Progressions.Add(current);

            var result = new BaseResult();
            result.JudgedElements.AddRange(judgesElements);

            // The CURRENT entry carries the active competitor's status, all judged elements, the
            // current points-to-beat list and the TEC technical score.
            var current2 = new BaseCurrent
            {
                Type = BaseCurrentTypeKind.CURRENT,
                ParticipantId = participantId,
                TeamId = string.Empty,
                Status = competitorStatus,
                Result = result
            };
            current2.ToBeats.AddRange(toBeatCurrentTsfParam);
            current2.Performances.AddRange(performance);
            progress.Progressions.Add(current2);

            var current3 = new BaseCurrent
            {
                Type = BaseCurrentTypeKind.RANK1,
                ParticipantId = GetParticipantId(competitionSetting, rank1Competitor?.GetParticipatingCompetitor(segment, classifRank1.Competitor)),
                TeamId = string.Empty,
            };
            // The next points-to-beat list is attached to the RANK1 entry, not to CURRENT.
            if (pointsToBeatNext)
                current3.ToBeats.AddRange(toBeatNextTsfParam);
            progress.Progressions.Add(current3);

            var detailProgress = GetScoreboardDetail(screenName, screenNumber, additional);
            progress.Details.Add(detailProgress);

            BusWrapper.Publish(progress, $"Skater performance progress {progress.TournamentNodeId}");
        }

        public void PublishProgressScoreboardScreen(Segment segment, string screenName, int screenNumber, string additional = "")
        {
            var unitId = GetUnitId(segment);
            var progress = BusWrapper.GetProgressById(unitId);
            BaseExtension transport;
            // When a record already exists, its screen detail is edited in place and the whole
            // fetched record is republished with its progressions. Only when none exists is a new
            // record sent holding just the screen detail.
            if (progress != null)
            {
                transport = progress.Details.FirstOrDefault(trans => string.Equals(trans.Type, SCB_TYPE) && string.Equals(trans.Code, SCB_CMD));
                if (transport != null)
                {
                    transport.Value = screenName;
                    transport.Pos = screenNumber.ToTsfSortOrder();
                }
            }
            else
            {
                progress = new ScoringFeedProgress { TournamentNodeId = unitId };
                transport = GetScoreboardDetail(screenName, screenNumber, additional);
                progress.Details.Add(transport);
            }
            BusWrapper.Publish(progress, $"Skater performance progress update {progress.TournamentNodeId}");
        }

        public void RemoveProgress(Segment segment)
        {
            var unitId = GetUnitId(segment);
            // Only TournamentNodeId is set, so the removal is identified by the segment's unit id
            // alone.
            var progress = new ScoringFeedProgress
            {
                TournamentNodeId = unitId
            };
            BusWrapper.Remove(progress, $"Remove progress {progress.TournamentNodeId}");
        }

        /// <summary>
        /// Maps a review status to the label sent as the REVIEW detail's value; None and unlisted
        /// values give an empty string, though PublishProgress adds no detail for None.
        /// </summary>
        private static string GetReviewStatus(ReviewStatus status)
        {
            switch (status)
            {
                case ReviewStatus.Requested:
                    return "REVIEW REQUESTED";
                case ReviewStatus.UnderReview:
                    return "UNDER REVIEW";
                case ReviewStatus.Finished:
                    return "REVIEW FINISHED";
                case ReviewStatus.None:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// int.MinValue becomes Pos "0"; any other count is formatted with ToTsfSortOrder. The
        /// additional text goes into Value2.
        /// </summary>
        private static BaseExtension GetScoreboardDetail(string screenName, int screenCount, string additional)
        {
            return new BaseExtension
            {
                Type = SCB_TYPE,
                Code = SCB_CMD,
                Pos = screenCount == int.MinValue ? "0" : screenCount.ToTsfSortOrder(),
                Value = screenName,
                Value2 = additional
            };
        }

        /// <summary>
        /// The score sent under code TEC is the trimmed total element score formatted with
        /// ToTsfScore.
        /// </summary>
        private static BaseCodeValue GetTechnicalElementScore(ExecutedProgramValue executedProgramValue)
        {
            return new BaseCodeValue
            {
                Code = "TEC",
                Value = executedProgramValue.TotalElementScoreTrimmed.ToTsfScore()
            };
        }
    }
}
