/*
 * Builds the team result entries of a cumulative-result or ranking message for one segment. Team
 * ranks come from a calculator made by TeamRankingCalcFactory, and a first pass finds the highest
 * segment-rank sort order in each segment of the event. Each ranked team that has an entry in the
 * segment's category then gets a result: rank and points or an invalid-result mark, extended
 * results, and, for cumulative results only, per-segment result items ordered by start time.
 * Adjacent results with the same non-empty rank are flagged as equal. The message type held in the
 * constructor parameter decides which of these parts are filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    [OdfMessageType(documentTypeType.DT_CUMULATIVE_RESULT, documentTypeType.DT_RANKING)]
    // ReSharper disable once ClassNeverInstantiated.Global
    public class ResultCumulativeTeam : IResultTeam
    {
        /// <summary>
        /// Only its MessageType is read, to tell cumulative-result output from ranking output.
        /// </summary>
        private readonly OdfMessageParameter _odfMessageParameter;

        public ResultCumulativeTeam(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        #region IResultTeam Members

        /// <summary>
        /// These collaborators are public settable properties that nothing here checks for null, so
        /// all must be assigned before CreateResultsFor runs.
        /// </summary>
        public ICompetitor Competitor { get; set; }
        public IExtendedResultCumulative ExtendedResultCumulative { get; set; }
        public IOutputNames OutputNames { get; set; }
        public IRecordIndicator RecordIndicator { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

        public IList<resultType> CreateResultsFor(Segment segment, SegmentSchedule segmentSchedule,
                                                  resultStatusType resultStatus)
        {
            var category = segment.ParentCategory;
            var competitionEvent = category.ParentEvent;
            var resultTypes = new List<resultType>();

            // ToList runs the ranking before the calculator goes back to the factory for disposal,
            // so the ranks are never enumerated from a disposed calculator.
            var rankingCalc = TeamRankingCalcFactory.Create(segment);
            var teamRanks = rankingCalc.Calculate().ToList();
            TeamRankingCalcFactory.Dispose(rankingCalc);

            var segmentsInEvent = competitionEvent.GetAllSegments().ToList();
            // Keyed by segment Id and starting at 0, so ToDictionary throws if two segments share
            // an Id. After the loop each value is the highest sort order of any team's rank in
            // that segment: ranks with 3, 7 and 5 leave 7. GetResultItemTypes adds to this base so
            // that placeholder items sort after real ones.
            var segmentMaxSortOrders =
                segmentsInEvent.ToDictionary(segmentInCompetition => segmentInCompetition.Id,
                                             segmentInCompetition => 0);

            foreach (var teamRank in teamRanks)
            {
                foreach (var segmentInCompetition in segmentsInEvent)
                {
                    foreach (var segmentRank in teamRank.GetSegmentRanksFor(segmentInCompetition))
                    {
                        // A team can have no rank in a segment; null entries add nothing to the
                        // maximum.
                        if (segmentRank == null) continue;

                        var segmentRankSortOrder = segmentRank.SortOrder;
                        if (segmentMaxSortOrders[segmentInCompetition.Id] <= segmentRankSortOrder)
                        {
                            segmentMaxSortOrders[segmentInCompetition.Id] = segmentRankSortOrder;
                        }
                    }
                }
            }

            resultType preceedentResultType = null;
            foreach (var teamRank in teamRanks)
            {
                // Teams are matched to category entries with Equals. A team without an entry gets
                // no result, and it also does not become the predecessor for the tie check below.
                var entry = category.Entries
                                    .FirstOrDefault(entry1 =>
                                        Equals(entry1.Competitor, teamRank.Team));

                if (entry == null) continue;

                var resultType = CreateTeamResultType(teamRank, segment, competitionEvent);
                resultType.Competitor = Competitor.CreateCompetitorFor(entry, entry.Competitor);

                if (_odfMessageParameter.MessageType == documentTypeType.DT_CUMULATIVE_RESULT)
                {
                    // Result items are only built for cumulative results. GetResultItemTypes is an
                    // iterator, so ToArray is what runs it.
                    resultType.ResultItems = GetResultItemTypes(segment, teamRank, segmentMaxSortOrders).ToArray();

                    if (resultType.ResultItems.Length == 0)
                    {
                        // An empty array is replaced by null so that no empty item list is
                        // emitted.
                        resultType.ResultItems = null;
                    }
                }

                // Ties are only checked against the result emitted just before, and both are
                // flagged. For ranks "2", "2", "2" all three are marked. Null or empty ranks never
                // tie.
                if (preceedentResultType != null && IsRankEqual(resultType.Rank, preceedentResultType.Rank))
                {
                    preceedentResultType.RankEqualSpecified = true;
                    resultType.RankEqualSpecified = true;
                }
                preceedentResultType = resultType;

                resultTypes.Add(resultType);
            }
            return resultTypes;
        }

        public IList<resultType> CreateResultsFor(CompetitorResult competitorResult, SegmentSchedule segmentSchedule)
        {
            throw new System.NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Fills the team-level rank, points or invalid-result mark, the sort order, the
        /// qualification mark and the extended results for one team rank.
        /// </summary>
        private resultType CreateTeamResultType(TeamRank teamRank, Segment segment, CompetitionEvent competitionEvent)
        {
            // The optional fields are reset to null so that each one stays absent unless a branch
            // below sets it.
            var resultType = new resultType
            {
                Rank = null,
                QualificationMark = null,
                Result = null,
                IRM = null,
                ResultType = null
            };

            // A positive total rank yields points. With no rank, an entry status other than active
            // yields an invalid-result mark. An active status with no rank leaves Rank, Result and
            // ResultType null.
            if (teamRank.TotalRank > 0)
            {
                resultType.Rank = teamRank.TotalRank.ToOdfRank();
                resultType.ResultType = "POINTS";
                resultType.Result = teamRank.TotalTeamPoints.ToOdfPoints();
            }
            else if (teamRank.EntryStatus != EntryStatus.Active)
            {
                resultType.ResultType = "IRM";
                resultType.IRM = OutputNames.GetInvalidResultMarkName(teamRank.EntryStatus);
            }

            // Set in every case, including unranked teams and teams with an invalid-result mark,
            // so every result keeps a position.
            resultType.SortOrder = teamRank.TotalSortOrder.ToString();

            var isMixedEvent = competitionEvent.CompetitionSetting.CompetitionType == CompetitionType.EVENT_MIXED;
            var extendedResultsDataTypes = new List<extendedResultsDataType>();
            // A team that reached the final gets "Q" only in a cumulative result for a short
            // segment of an event that is not mixed. A team that did not reach the final gets the
            // extended result from GetExtendedResultByFnr instead.
            if (teamRank.FinalReached)
            {
                if (_odfMessageParameter.MessageType == documentTypeType.DT_CUMULATIVE_RESULT &&
                    segment.IsShortSegment() && !isMixedEvent)
                {
                    resultType.QualificationMark = "Q";
                }
            }

            else
            {
                extendedResultsDataTypes.Add(ExtendedResultCumulative.GetExtendedResultByFnr());
            }

            if (_odfMessageParameter.MessageType == documentTypeType.DT_CUMULATIVE_RESULT)
            {
                // Cumulative results also carry the team's qualification total points as an
                // extended result.
                extendedResultsDataTypes.Add(ExtendedResultCumulative.GetExtendedResultByQualificationPoints(teamRank.QualificationTotalTeamPoints));
            }

            // While any qualification segment of the team event is unfinished, the extended
            // results built above are dropped and ExtendedResults stays null.
            if (!competitionEvent.AllQualificationSegmentsInTeamEventFinished())
            {
                return resultType;
            }

            // An empty list becomes null, so no empty extended-results array is emitted.
            resultType.ExtendedResults = extendedResultsDataTypes.Any() ? extendedResultsDataTypes.ToArray() : null;

            return resultType;
        }

        /// <summary>
        /// Lazily builds a team's result items: "-" placeholders for segments where the team has no
        /// participating members, and real items from its segment ranks. All items are sorted by
        /// segment start time and then sort order, and numbered as they are yielded.
        /// </summary>
        private IEnumerable<resultItemType> GetResultItemTypes(Segment segment, TeamRank teamRank,
                                                               IDictionary<int, int> sortOrderDictionary)
        {
            var segmentRanks = teamRank.GetAllSegmentRanks().ToList();
            var team = teamRank.Team;
            var segmentResultItemPairs = new List<KeyValuePair<DateTime?, resultItemType>>();
            var competitionEvent = segment.ParentCategory.ParentEvent;
            var competitionSetting = competitionEvent.CompetitionSetting;
            var accreditsInCompetition = competitionSetting.TeamAccreditations;
            var segmentsInEvent = competitionEvent.GetAllSegments().ToList();
            var teamsInCompetition = new List<Team>();

            // An accredited team is added once for every event segment in which it has no
            // participating members, so a team can appear several times. IndexOf below then finds
            // its first position.
            foreach (var accreditKeyValue in accreditsInCompetition)
            {
                var teamInCompetition = accreditKeyValue.Key;
                teamsInCompetition.AddRange(segmentsInEvent
                                                .Select(segmentInCompetition => teamInCompetition
                                                                                    .GetParticipatingTeamMembers(
                                                                                        segmentInCompetition))
                                                .Where(teamMember => teamMember.Count == 0)
                                                .Select(teamMember => teamInCompetition));
            }
            // The list is sorted by GetNocSortCode, so the position used for placeholder sort
            // orders follows that code.
            teamsInCompetition = teamsInCompetition.OrderBy(team1 =>
                                            team1.GetNocSortCode()).ToList();
            // Members of all accredited teams, used to test whether any qualification or final
            // participant exists at all.
            var allTeamMembers = competitionSetting.TeamAccreditations
                 .Keys
                 .SelectMany(team1 =>
                    team1.Members.Values).ToList();

            foreach (var segmentInCompetition in segmentsInEvent)
            {
                // A short segment is skipped when no member is in qualification, and a free
                // segment when none is in the final. A segment where this team has participants is
                // also skipped, because its real results are added from the segment ranks.
                if (segmentInCompetition.IsShortSegment() && !allTeamMembers.Any(memberDto => memberDto.IsInQualification)) continue;
                if (segmentInCompetition.IsFreeSegment() && !allTeamMembers.Any(memberDto => memberDto.IsInFinal)) continue;
                if (team.GetParticipatingTeamMembers(segmentInCompetition).Count > 0) continue;

                // The sort order is the segment's highest rank sort order plus the team's position
                // plus one, or plus one if the team is not in the list. With a maximum of 7 and
                // the team at index 2 it is 10, which places the placeholder after the real
                // results.
                var sortOrder = sortOrderDictionary.ContainsKey(segmentInCompetition.Id)
                                    ? sortOrderDictionary[segmentInCompetition.Id]
                                    :
                                        0;
                var index = teamsInCompetition.IndexOf(team);
                sortOrder += index < 0 ? 1 : index + 1;

                var emptyResultItemType = new resultItemType
                {
                    Unit = ResultSystemCode.GetFrom(segmentInCompetition, Level.TEAM, false),
                    Result = new resultItemResultType
                    {
                        Result = "-",
                        ResultPoints = "-",
                        ResultType = "POINTS",
                        SortOrder = sortOrder.ToOdfSortOrder()
                    }
                };

                segmentResultItemPairs.Add(new KeyValuePair<DateTime?, resultItemType>(segmentInCompetition.StartTime, emptyResultItemType));

                var category = segmentInCompetition.ParentCategory;
                // In a mixed competition a team category gets a second, identical placeholder for
                // the same segment with the same sort order.
                if (category.Type != Category.Types.FIGURE_TEAM && category.Type != Category.Types.FREE_TEAM) continue;
                if (competitionSetting.CompetitionType != CompetitionType.EVENT_MIXED) continue;

                var emptyMixedEventResultItemType = new resultItemType
                {
                    Unit = ResultSystemCode.GetFrom(segmentInCompetition, Level.TEAM, false),
                    Result = new resultItemResultType
                    {
                        Result = "-",
                        ResultPoints = "-",
                        ResultType = "POINTS",
                        SortOrder = sortOrder.ToOdfSortOrder()
                    }
                };

                segmentResultItemPairs.Add(new KeyValuePair<DateTime?, resultItemType>(segmentInCompetition.StartTime, emptyMixedEventResultItemType));
            }

            foreach (var segmentRank in segmentRanks)
            {
                var competitorResult = segmentRank.CompetitorResult;
                // Results of competitors who still have to perform are left out.
                if (competitorResult.NeedsToRun()) continue;

                var currentSegment = segmentRank.Segment;
                var teamMember = team.GetParticipatingTeamMember(currentSegment, competitorResult.Competitor);
                // If the member carries an invalid-result mark, the item is built from a new
                // SegmentRank that holds only the sort order, together with the member's status
                // mark. Otherwise it uses the segment rank and the mark for the rank's status.
                var resultItemType = new resultItemType
                {
                    Unit = ResultSystemCode.GetFrom(currentSegment, Level.TEAM, false),
                    Result = teamMember != null && teamMember.HasTeamMemberIrm() ?
                        new resultItemResultType(new SegmentRank{ SortOrder = segmentRank.SortOrder }, OutputNames.GetInvalidResultMarkName(teamMember.Status)) :
                        new resultItemResultType(segmentRank, OutputNames.GetInvalidResultMarkName(segmentRank.Status))
                };

                // Tells whether this segment rank counted towards the team total, and this is
                // passed on in the item's extended result.
                var isUsedInResultCalculation = teamRank.SegmentRanksUsed.Contains(segmentRank);
                var competitorNoc = team.GetParticipatingCompetitor(currentSegment, competitorResult.Competitor);
                resultItemType.Result.ExtendedResults = new[] { ExtendedResultCumulative.GetExtendedResult(currentSegment, competitorNoc, isUsedInResultCalculation) };
                resultItemType.Result.RecordIndicators = RecordIndicator.GetRecordIndicatorTypes(segmentRank.BestPerformance, segmentRank.Segment.ParentCategory);
                segmentResultItemPairs.Add(new KeyValuePair<DateTime?, resultItemType>(currentSegment.StartTime, resultItemType));
            }

            var order = 1;
            DateTime? preceedentDateTime = DateTime.MinValue;
            var teamMemberOrder = 1;
            // Sort orders are compared as strings padded with zeros to four characters, so "9"
            // becomes "0009" and sorts before "0010". Items sharing a start time keep the order of
            // their sort order.
            var orderedResultPairs =
                segmentResultItemPairs.OrderBy(pair => pair.Key)
                                      .ThenBy(pair => pair.Value.Result.SortOrder.PadLeft(4, '0'));

            foreach (var segmentResultItemPair in orderedResultPairs)
            {
                var currentDateTime = segmentResultItemPair.Key;
                // order counts across all items, while teamMemberOrder restarts at each new start
                // time. Start times A, A, B give orders 1, 2, 3 and team member orders 1, 2, 1.
                if (preceedentDateTime != currentDateTime)
                {
                    teamMemberOrder = 1;
                }
                else
                {
                    teamMemberOrder += 1;
                }

                preceedentDateTime = currentDateTime;

                segmentResultItemPair.Value.Order = order.ToOdfSortOrder();
                segmentResultItemPair.Value.TeamMemberOrder_EXTENDED = teamMemberOrder;
                // The team member order is only marked as specified in mixed competitions.
                segmentResultItemPair.Value.TeamMemberOrder_EXTENDEDSpecified = competitionSetting.CompetitionType == CompetitionType.EVENT_MIXED;

                order++;
                yield return segmentResultItemPair.Value;
            }
        }

        /// <summary>
        /// Equal only when both ranks are non-empty and match exactly in ordinal comparison, so
        /// unranked results never count as tied.
        /// </summary>
        private static bool IsRankEqual(string currentRank, string previousRank)
        {
            return !string.IsNullOrEmpty(currentRank) && !string.IsNullOrEmpty(previousRank) && string.Equals(currentRank, previousRank);
        }
    }
}
