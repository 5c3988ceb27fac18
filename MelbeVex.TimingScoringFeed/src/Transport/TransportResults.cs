/*
 * Turns computed rankings into feed result messages and sends them through the bus wrapper:
 * segment results with start data, scores and judged elements, cumulative standings per segment,
 * and final rankings per category or team event. Each publish method builds Result objects keyed
 * by a prefixed id, plus relation objects that tie them to tournament nodes or to other results,
 * and most of them bulk-remove stale objects before bulk-updating fresh ones. A segment whose
 * starting order is not ready has its objects removed instead of published. Most calculators come
 * from injected factories and are disposed or released right after use. The team path also
 * maintains a phase-level cumulative result alongside the unit one. The result status, such as
 * STARTLIST, PROVISIONAL or OFFICIAL, decides among other things whether medals are attached.
 */
namespace MelbeVex.TimingScoringFeed.Transport
{
    using AutoMapper;
    using Castle.Windsor;
    using Infrastructure.BasicComponents;
    using Infrastructure.Common;
    using Infrastructure.Common.Calculation;
    using Infrastructure.DomainModel.Athletes;
    using Infrastructure.DomainModel.Competition;
    using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;
    using Team = MelbeVex.Infrastructure.DomainModel.Athletes.Team;
    using Infrastructure.DomainModel.Performance;
    using Infrastructure.DomainModel.TimeSchedule;
    using Infrastructure.DtoConverter;
    using DradeZa.Feed.ServiceContract;
    using DradeZa.Feed.Infrastructure.Extensions;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Events;
    using Helper;

    /// <summary>
    ///     Class TransportResults.
    /// </summary>
    public class TransportResults : TransportStateInfoBase, ITransportResults
    {
        #region Constants

        /// <summary>
        /// Prefixes combined with a unit result id to form bus result ids: for unit result id U the
        /// segment result is RE_U, its cumulative standing CU_U and its ranking RA_U. The same
        /// segment therefore owns three distinct results, and relations refer to them by these
        /// composed ids.
        /// </summary>
        private const string CUMULATIVE_RESULT_ID = "CU_";
        private const string RANKING_ID = "RA_";
        private const string RESULT_ID = "RE_";
        /// <summary>
        /// Used as the Code of the extensions that name the segments a team member skates in; see
        /// TeamMemberDetails.
        /// </summary>
        private const string TEAM_MEMBER_UNIT_CODE = "RSC";

        #endregion

        #region Dependency Injection

        /// <summary>
        ///     Gets or sets the category rank calculation factory.
        /// </summary>
        public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }

        /// <summary>
        ///     Gets or sets the competitor result finder factory.
        /// </summary>
        public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }

        /// <summary>
        ///     Gets or sets the segment scoring calculation factory.
        /// </summary>
        public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        /// <summary>
        ///     Gets or sets the planned elements format.
        /// </summary>
        /// <value>
        ///     The planned elements format.
        /// </value>
        public IPlannedElementsConverter PlannedElementsConverter { get; set; }

        /// <summary>
        ///     Gets or sets the result status.
        /// </summary>
        public IResultStatus ResultStatus { get; set; }

        /// <summary>
        ///     Gets or sets the segment ranking calculation factory.
        /// </summary>
        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

        /// <summary>
        ///     Gets or sets the segment schedule calculation factory.
        /// </summary>
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        /// <summary>
        ///     Gets or sets the team ranking calculation factory.
        /// </summary>
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

        /// <summary>
        ///     Gets or sets the Tsf Result Status Cumulative factory.
        /// </summary>
        public Helper.ITsfResultStatusCumulativeFactory TsfResultStatusCumulativeFactory { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        ///     Publishes all cumulative results.
        /// </summary>
        /// <param name="competitionSetting">The competition setting.</param>
        /// <param name="isPostSegment">if set to <c>true</c> [is post segment].</param>
        public void PublishAllCumulativeResults(CompetitionSetting competitionSetting, bool isPostSegment = false)
        {
            // Non-team cumulative standings go first, then the team ones. Each helper looks up its
            // own event in the setting and publishes nothing when that event is absent.
            PublishCumulativeResults(competitionSetting);
            PublishTeamCumulativeResults(competitionSetting);
        }

        /// <summary>
        ///     Publishes all rankings.
        /// </summary>
        /// <param name="competitionSetting">The competition setting.</param>
        public void PublishAllRankings(CompetitionSetting competitionSetting, bool isPostSegment = false)
        {
            // isPostSegment reaches only the non-team rankings, where it becomes the checkSegment
            // flag; the team ranking is published for the team event with no such flag.
            PublishRankings(competitionSetting, isPostSegment);
            PublishTeamRankings(competitionSetting);
        }

        /// <summary>
        ///     Publishes all results.
        /// </summary>
        /// <param name="competitionSetting">The competition setting.</param>
        public void PublishAllResults(CompetitionSetting competitionSetting)
        {
            // Every segment goes through the normal path, so its status is computed and is never
            // forced to STARTLIST.
            PublishResults(competitionSetting);
        }

        /// <summary>
        ///     Publish cumulative results of a segment.
        /// </summary>
        /// <param name="competitionEvent">The competition event.</param>
        /// <param name="segment">The segment.</param>
        /// <param name="isPostSegment">POST_SEGMENT type of change event.</param>
        public void PublishCumulativeResult(CompetitionEvent competitionEvent, Segment segment, bool isPostSegment = false)
        {
            // Delegates with isStartList false, so the status comes from the schedule-based
            // strategy; for non-team events isPostSegment then decides whether the standing may
            // fall back to the previous segment.
            PublishCumulativeResult(competitionEvent, segment, false, isPostSegment);
        }

        /// <summary>
        ///     Publishes the rankings of the segments in a category.
        /// </summary>
        /// <param name="competitionEvent">The competition event.</param>
        /// <param name="category">The category.</param>
        /// <param name="isPostSegment">if set to <c>true</c> [POST segment].</param>
        public void PublishRanking(CompetitionEvent competitionEvent, Category category, bool isPostSegment = false)
        {
            // A team event gets one ranking for the whole event, so the category argument is not
            // used on this branch.
            if (competitionEvent.IsTeamCompetition)
            {
                PublishTeamRanking(competitionEvent);
            }
            else
            {
                // isPostSegment is forwarded as checkSegment, which lets GetCumulativeResults rank
                // by the previous segment while this category's current segment has not started.
                PublishRanking(competitionEvent.CompetitionSetting, category, isPostSegment);
            }
        }

        /// <summary>
        ///     Publish result of a given segment.
        /// </summary>
        /// <param name="competitionSetting">The competition setting.</param>
        /// <param name="segment">The segment.</param>
        public void PublishResult(CompetitionSetting competitionSetting, Segment segment)
        {
            // Normal publication: the status comes from ResultStatus, not from the start-list
            // override.
            PublishResult(competitionSetting, segment, false);
        }

        /// <summary>
        ///     Publish the start list.
        /// </summary>
        /// <param name="competitionEvent">The competition event.</param>
        /// <param name="segment">The segment.</param>
        public void PublishStartList(CompetitionEvent competitionEvent, Segment segment)
        {
            // The start list is the segment result and the cumulative result published with status
            // STARTLIST. It ends with a start-list marker so the feed opens the segment node.
            CompetitionSetting competitionSetting = competitionEvent.CompetitionSetting;
            // Segment result first, then cumulative standing, both with isStartList true; the
            // marker is sent only after both have been handed to the bus.
            PublishResult(competitionSetting, segment, true);
            PublishCumulativeResult(competitionEvent, segment, true, false);
            // The marker value is the tournament node id of the segment at PHASE level, with type
            // UNIT and code STARTLIST.
            DradeZa.Feed.DataModel.Marker event2Report = new DradeZa.Feed.DataModel.Marker
                                      {
                                          Type = DradeZa.Feed.DataModel.MarkerTypeKind.UNIT,
                                          Code = DradeZa.Feed.DataModel.MarkerCodeKind.STARTLIST,
                                          Value = TournamentNodeIdGenerator.GetTournamentNodeFrom(segment, TournamentNodeTypeKind.PHASE)
                                      };
            BusWrapper.PublishMarker(event2Report);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Medals are only attached once the result status is OFFICIAL. A provisional or unofficial
        /// standing never carries a medal.
        /// </summary>
        private static bool CanAddMedals(BaseXOfYStatusKind baseXofYStatusKind)
        {
            return baseXofYStatusKind == BaseXOfYStatusKind.OFFICIAL;
        }

        /// <summary>
        /// Always returns two ER extensions, COACH then COACH_TV. A null competitor or empty text
        /// yields empty string values rather than dropping an entry, so the list always has the
        /// same shape.
        /// </summary>
        private static IEnumerable<BaseExtension> GetCoachesString(Competitor competitor)
        {
            return new List<BaseExtension>
                {
                    new BaseExtension
                        {
                            Type = "ER",
                            Code = "COACH",
                            Value = string.IsNullOrEmpty(competitor?.CoachesString) ? string.Empty : competitor.CoachesString
                        },
                    new BaseExtension
                        {
                            Type = "ER",
                            Code = "COACH_TV",
                            Value = string.IsNullOrEmpty(competitor?.CoachesStringTv) ? string.Empty : competitor.CoachesStringTv
                        }
                };
        }

        /// <summary>
        /// Builds one BaseCompleteResult per category rank for the cumulative standing up to a
        /// segment. Rows get rank and score, or an IRM, plus FNR for competitors who did not reach
        /// the segment and both partners for couples. Medals are attached only when the status is
        /// OFFICIAL and the effective segment is the category's last official one.
        /// </summary>
        private IEnumerable<BaseCompleteResult> GetCumulativeResults(CompetitionSetting competitionSetting, Segment segment, BaseXOfYStatusKind baseXofYStatusKind, bool checkSegment)
        {
            List<BaseCompleteResult> baseCompleteResults = new List<BaseCompleteResult>();
            Segment last = segment;
            // With checkSegment set, a segment where every competitor still needs to run and
            // nothing has started is replaced by the previous segment of the category. A start
            // list of the free segment then shows the standing after the short one; when there is
            // no previous segment (null), the segment itself is kept.
            if (checkSegment && segment.CompetitorResults.All(result => result.NeedsToRun()) && !segment.HasStarted())
            {
                last = segment.ParentCategory.GetPreviousSegment(segment) ?? segment;
            }


            // Rank text of the last ranked row, used to flag consecutive equal ranks as ties; rows
            // without a rank do not update it.
            string previousRank = string.Empty;
            ICategoryRankCalc calc = CategoryRankCalcFactory.Create(last);
            // The calculator is handed back to the factory only after the loop has consumed
            // categoryRanks.
            IEnumerable<CategoryRank> categoryRanks = calc.CalculateRanking("TSF");

            // Checked against the effective segment last, not the requested one, so a fallback to
            // an earlier segment does not carry medals.
            bool isMedalSegment = IsMedalSegment(last);
            foreach (CategoryRank rank in categoryRanks)
            {
                // The category sort order feeds Result.Order and every RankOrder below, so
                // unranked and IRM rows keep their place in the list.
                int sortOrder = rank.SortOrder;
                // Null when the competitor has no rank in the effective segment; the
                // null-conditional chain then leaves unitCompetitor and participantId null until
                // the fallback below sets the id.
                SegmentRank segmentRank = rank.GetSegmentRank(last);
                BaseCompleteResult result = new BaseCompleteResult()
                {
                    Result = new BaseResult
                    {
                        Order = sortOrder
                    }
                };

                // Category rank and score are formatted once and reused by the ranked branch and
                // by the fallback on the first segment rank.
                string tsfRank = rank.Rank.ToTsfRank();
                string score = rank.Score.ToTsfScore();

                BaseResult baseResult = result.Result;
                CompetitorResult competitorResult = segmentRank?.CompetitorResult;
                Competitor unitCompetitor = segmentRank?.Competitor.GetParticipatingCompetitor(segmentRank.Segment, competitorResult.Competitor);
                string participantId = unitCompetitor != null ? GetParticipantId(competitionSetting, unitCompetitor) : null;
                // Ranked in the effective segment: rank with tie flag, cumulative score, record
                // indicators and qualification mark. A null segmentRank compares as false here and
                // goes to the next branch.
                if (segmentRank?.Rank > 0)
                {
                    baseResult.Rank = new BaseRank
                    {
                        Rank = tsfRank,
                        RankOrder = sortOrder,
                        IsEqual = IsRankEqual(tsfRank, previousRank)
                    };
                    baseResult.Result = score;
                    // Record flags come from the category rank's best performance, not from the
                    // segment rank.
                    IEnumerable<BaseRecord> eventRecordIndicators = GetEventRecordIndicators(rank.BestPerformance);
                    baseResult.RecordIndicators.AddRange(eventRecordIndicators);
                    baseResult.QualificationMark = GetQualificationMark(segmentRank);
                    previousRank = tsfRank;
                }
                else if (segmentRank == null || segmentRank.Status != PerformanceStatus.Active)
                {
                    if (segmentRank == null)
                    {
                        // Without a rank in the effective segment, the competitor's first segment
                        // rank decides both the participant id and the content: active shows the
                        // category rank and score without tie flag, otherwise its IRM and only the
                        // position.
                        SegmentRank firstSegmentRank = rank.SegmentRanks.FirstOrDefault();
                        if (firstSegmentRank != null)
                        {
                            CompetitorResult firstCompetitorResult = firstSegmentRank?.CompetitorResult;
                            participantId = GetParticipantId(competitionSetting, firstSegmentRank.Competitor.GetParticipatingCompetitor(firstSegmentRank.Segment, firstCompetitorResult.Competitor));

                            if (firstSegmentRank.Status == PerformanceStatus.Active)
                            {
                                baseResult.Rank = new BaseRank
                                {
                                    Rank = tsfRank,
                                    RankOrder = sortOrder
                                };
                                baseResult.Result = score;
                            }
                            else
                            {
                                baseResult.IRM = GetInvalidResultMarkName(firstSegmentRank.Status);
                                baseResult.Rank = new BaseRank
                                {
                                    RankOrder = sortOrder
                                };
                            }
                        }
                    }
                    else if (segmentRank.Status == PerformanceStatus.WithDrawn)
                    {
                        // Withdrawn: IRM and position only, without a rank number.
                        baseResult.IRM = GetInvalidResultMarkName(segmentRank.Status);
                        baseResult.Rank = new BaseRank
                        {
                            RankOrder = sortOrder
                        };

                        // The cumulative score stays visible when the withdrawal was not in a
                        // short segment, so points already earned are still shown; a short-segment
                        // withdrawal shows no score.
                        if (!segmentRank.Segment.IsShortSegment())
                        {
                            baseResult.Result = score;
                        }
                    }
                    else if (segmentRank.Status != PerformanceStatus.Active || rank.SegmentReached)
                    {
                        // Any other non-active status also gets its IRM and position without a
                        // rank number or score.
                        baseResult.IRM = GetInvalidResultMarkName(segmentRank.Status);
                        baseResult.Rank = new BaseRank
                        {
                            RankOrder = sortOrder
                        };
                    }
                }

                // FNR is applied after the branches, on top of whatever rank or IRM was set, for
                // every competitor whose category rank did not reach the segment.
                if (!rank.SegmentReached)
                {
                    baseResult.ResultCode = "FNR";
                }

                // Couples list both partners as ATHLETE members, lady with start order 1 and man
                // with 2; other competitors get no member rows.
                if (unitCompetitor is Couple couple)
                {
                    result.Members.Add(new BaseTeamMembersDetailedResult
                    {
                        ParticipantId = GetParticipantId(competitionSetting, couple.Lady),
                        ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE,
                        Start = new BaseStart
                        {
                            Order = 1
                        }
                    });
                    result.Members.Add(new BaseTeamMembersDetailedResult
                    {
                        ParticipantId = GetParticipantId(competitionSetting, couple.Man),
                        ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE,
                        Start = new BaseStart()
                        {
                            Order = 2
                        }

                    });
                }

                // Assigned after the branches because the fallback for a missing segment rank may
                // have replaced the id.
                result.ParticipantId = participantId;
                if (CanAddMedals(baseXofYStatusKind) && isMedalSegment)
                {
                    // Example: category rank 1 gives GOLD, 3 gives BRONZE, 4 or 0 gives UNDEFINED.
                    result.Medal = GetMedalKind(rank.Rank);
                }

                baseCompleteResults.Add(result);
            }

            CategoryRankCalcFactory.Dispose(calc);

            return baseCompleteResults;
        }

        /// <summary>
        /// Returns zero, one or two records. New season and personal best give SEASON_BEST order 1
        /// and PERSONAL_BEST order 2; only a personal best gives PERSONAL_BEST order 1; a null best
        /// performance gives an empty list.
        /// </summary>
        private static IEnumerable<BaseRecord> GetEventRecordIndicators(BestPerformance bestPerformance)
        {
            int index = 1;
            List<BaseRecord> baseRecords = new List<BaseRecord>();
            if (bestPerformance != null && bestPerformance.NewSeasonBest)
            {
                // we need at least two fields, so we do an index++. Otherwise, we would need to switch between "results.rankInd" and "results.cell"
                baseRecords.Add(new BaseRecord
                {
                    Order = index++,
                    RecordTypeId = SEASON_BEST
                });
            }

            if (bestPerformance == null || !bestPerformance.NewPersonalBest)
            {
                return baseRecords;
            }

            baseRecords.Add(new BaseRecord
            {
                Order = index,
                RecordTypeId = PERSONAL_BEST
            });
            return baseRecords;
        }

        /// <summary>
        /// Links segment results of the category under a parent result, walking the category's
        /// segments in the set's enumeration order up to and including currentSegment. Example with
        /// short then free: currentSegment free gives RE_ of short at order 1 and RE_ of free at
        /// order 2; currentSegment short gives only order 1. If currentSegment is not in the set,
        /// every segment is linked.
        /// </summary>
        private IEnumerable<IDataTransportType> GetLinkedResults(Segment currentSegment, string parentId)
        {
            List<IDataTransportType> relResultResult = new List<IDataTransportType>();
            int order = 1;
            foreach (Segment segment in currentSegment.ParentCategory.Segments)
            {
                string resultId = RESULT_ID + GetUnitResultId(segment);
                // The current segment is linked with the order it reached, then the walk stops, so
                // later segments are never linked.
                if (Equals(segment, currentSegment))
                {
                    relResultResult.Add(GetRelResultResult(resultId, parentId, order));
                    break;
                }
                relResultResult.Add(GetRelResultResult(resultId, parentId, order));
                order++;
            }
            return relResultResult;
        }

        /// <summary>
        /// Any rank outside 1 to 3, including 0 for unranked, maps to UNDEFINED.
        /// </summary>
        private static BaseCompleteResultMedalKind GetMedalKind(int rank)
        {
            switch (rank)
            {
                case 1:
                    return BaseCompleteResultMedalKind.GOLD;
                case 2:
                    return BaseCompleteResultMedalKind.SILVER;
                case 3:
                    return BaseCompleteResultMedalKind.BRONZE;
                default:
                    return BaseCompleteResultMedalKind.UNDEFINED;
            }
        }

        /// <summary>
        /// Produces a single MUSIC extension. Free segments use the free music at position 1, every
        /// other segment type the short music at position 2, and a missing music or title gives an
        /// empty value. The music group is chosen from the category type.
        /// </summary>
        private static IEnumerable<BaseExtension> GetMusic(Competitor competitor, Segment segment)
        {
            List<BaseExtension> output = new List<BaseExtension>();
            BaseExtension music = new BaseExtension
            {
                Type = "ER",
                Code = "MUSIC"
            };
            MusicGroup musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(segment.ParentCategory.Type);
            if (segment.IsFreeSegment())
            {
                music.Pos = 1.ToTsfSortOrder();
                string text = competitor.GetFreeMusic(musicGroup)?.Title;
                music.Value = string.IsNullOrEmpty(text) ? string.Empty : text;
            }
            else
            {
                music.Pos = 2.ToTsfSortOrder();
                string text = competitor.GetShortMusic(musicGroup)?.Title;
                music.Value = string.IsNullOrEmpty(text) ? string.Empty : text;
            }
            output.Add(music);
            return output;
        }

        /// <summary>
        /// Phase-level cumulative result keyed CU_ plus the phase result id; only the team path
        /// uses it, and it mirrors the unit cumulative result.
        /// </summary>
        private Result GetPhaseCumulativeResultTransport(Segment segment)
        {
            string phaseResultId = GetPhaseResultId(segment);
            return new Result
            {
                ResultId = CUMULATIVE_RESULT_ID + phaseResultId,
                Type = ResultTypeKind.CUMULATIVE
            };
        }

        /// <summary>
        /// Lists a competitor's planned elements with their base values, followed by one
        /// ELEMENT_TOTAL row with code SUM. Example: short elements worth 4.2 and 3.3 give
        /// positions 1 and 2 and a SUM of 7.5. Short and free read different element lists and
        /// element groups. Original dance, rhythm dance and any type not listed return an empty
        /// list without a SUM row.
        /// </summary>
        private IEnumerable<BaseElement> GetPlannedElements(Competitor competitor, Segment segment)
        {
            List<BaseElement> unitBaseElements = new List<BaseElement>();
            Category parentCategory = segment.ParentCategory;
            int element = 1;
            decimal finalScoring = 0;

            switch (segment.SegmentType)
            {
                case Segment.Types.Short:
                    foreach (PlannedElement plannedElement in competitor.PlannedElementsShort)
                    {
                        ElementGroup type = AutoMapperExtensions.GetElementGroupShort(parentCategory.Type);
                        // Base value of the element name within the category's element group; the
                        // running total adds each value.
                        decimal unitScore = PlannedElementsConverter.GetValidBaseValue(plannedElement.UnitName, type);
                        finalScoring += unitScore;
                        unitBaseElements.Add(new BaseElement
                        {
                            Type = "ELEMENT",
                            Code = plannedElement.UnitName,
                            Pos = element++.ToTsfSortOrder(),
                            Base = unitScore.ToTsfScore()
                        });
                    }

                    // The SUM row is added even when the list of planned elements is empty, then
                    // with a base of 0; the free branch behaves the same.
                    unitBaseElements.Add(new BaseElement
                    {
                        Type = "ELEMENT_TOTAL",
                        Code = "SUM",
                        Base = finalScoring.ToTsfScore()
                    });
                    break;
                case Segment.Types.Free:
                    foreach (PlannedElement plannedElement in competitor.PlannedElementsFree)
                    {
                        ElementGroup type = AutoMapperExtensions.GetElementGroupFree(parentCategory.Type);
                        decimal unitScore = PlannedElementsConverter.GetValidBaseValue(plannedElement.UnitName, type);
                        finalScoring += unitScore;
                        unitBaseElements.Add(new BaseElement
                        {
                            Type = "ELEMENT",
                            Code = plannedElement.UnitName,
                            Pos = element++.ToTsfSortOrder(),
                            Base = unitScore.ToTsfScore()
                        });
                    }

                    unitBaseElements.Add(new BaseElement
                    {
                        Type = "ELEMENT_TOTAL",
                        Code = "SUM",
                        Base = finalScoring.ToTsfScore()
                    });
                    break;
                case Segment.Types.OriginalDance:
                case Segment.Types.RhythmDance:
                    break;
            }

            return unitBaseElements;
        }

        /// <summary>
        /// Returns Q only when the rank is marked qualified and the segment qualifies a positive
        /// number; otherwise an empty string. Example: qualified with NumberQualified 0 gives an
        /// empty string.
        /// </summary>
        private static string GetQualificationMark(SegmentRank segmentRank)
        {
            Segment segment = segmentRank.Segment;
            if (segmentRank.QualifiedForNextRound != QualificationMark.Qualified || segment.NumberQualified <= 0)
            {
                return string.Empty;
            }

            return "Q";
        }

        /// <summary>
        /// Empty RA_ result for the segment; the ranking publishers fill its rows and status.
        /// </summary>
        private Result GetRankingTransport(Segment segment)
        {
            string unitResultId = GetUnitResultId(segment);
            return new Result
            {
                ResultId = RANKING_ID + unitResultId,
                Type = ResultTypeKind.RANKING
            };
        }

        /// <summary>
        /// Relation placing a child result under a parent result with a display order.
        /// </summary>
        private static IDataTransportType GetRelResultResult(string id, string parentId, int order)
        {
            return new Rel_Result_Result
            {
                ResultId = id,
                ParentResultId = parentId,
                Order = order
            };
        }

        /// <summary>
        /// Relation attaching a result to a tournament node, such as a unit, phase or event id.
        /// </summary>
        private static IDataTransportType GetRelTournamentNodeResult(string id, string parentId)
        {
            return new Rel_TournamentNode_Result
            {
                ResultId = id,
                TournamentNodeId = parentId
            };
        }

        /// <summary>
        /// Builds the per-competitor rows of a segment result, in the calculator's rank order. Each
        /// row carries start data from GetStartListInformation and result data from
        /// GetUnitResultInformation, and couples add both partners as ATHLETE members. The loop
        /// only reads segmentRanks after the calculator has been returned to the factory.
        /// </summary>
        private IEnumerable<BaseCompleteResult> GetResults(CompetitionSetting competitionSetting, Segment segment, SegmentSchedule segmentSchedule)
        {
            List<BaseCompleteResult> unitCompleteResults = new List<BaseCompleteResult>();
            ISegmentRankingCalc calc = SegmentRankingCalcFactory.Create();
            IEnumerable<SegmentRank> segmentRanks = calc.CalculateRank(segment);
            SegmentRankingCalcFactory.Dispose(calc);

            foreach (SegmentRank unitRank in segmentRanks)
            {
                CompetitorResult unitResult = unitRank.CompetitorResult;
                // Schedule entries are matched by start number; no match gives null, and the start
                // time and row are then left null.
                TimeEntry scheduleEntry = GetScheduleEntry(segmentSchedule, unitResult);
                Competitor unitCompetitor = unitRank.Competitor.GetParticipatingCompetitor(unitRank.Segment, unitResult.Competitor);
                BaseCompleteResult unitCompleteResult = new BaseCompleteResult
                {
                    ParticipantId = GetParticipantId(competitionSetting, unitCompetitor),
                    Start = GetStartListInformation(unitRank, scheduleEntry),
                    Result = GetUnitResultInformation(unitRank)
                };
                if (unitCompetitor is Couple couple)
                {
                    unitCompleteResult.Members.Add(new BaseTeamMembersDetailedResult
                    {
                        ParticipantId = GetParticipantId(competitionSetting, couple.Lady),
                        ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE,
                        Start = new BaseStart
                        {
                            Order = 1
                        }
                    });
                    unitCompleteResult.Members.Add(new BaseTeamMembersDetailedResult
                    {
                        ParticipantId = GetParticipantId(competitionSetting, couple.Man),
                        ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE,
                        Start = new BaseStart()
                        {
                            Order = 2
                        }

                    });
                }

                unitCompleteResults.Add(unitCompleteResult);
            }

            return unitCompleteResults;
        }

        private Result GetResultTransport(Segment segment)
        {
            string unitResultId = GetUnitResultId(segment);
            return new Result
            {
                ResultId = RESULT_ID + unitResultId,
                Type = ResultTypeKind.RESULT
            };
        }

        /// <summary>
        /// First schedule entry with the competitor's start number, or null when none matches.
        /// </summary>
        private static TimeEntry GetScheduleEntry(SegmentSchedule segmentSchedule, CompetitorResult competitorResult)
        {
            return segmentSchedule.Times.FirstOrDefault(dto => dto.StartNumber == competitorResult.StartNumber);
        }

        /// <summary>
        /// Emits season and personal best as two ENTRY extensions, positioned like the music: 1 for
        /// free segments, 2 otherwise. Values come from the segment-specific statistic fields, and
        /// a missing statistic passes null to GetBestValue.
        /// </summary>
        private static IEnumerable<BaseExtension> GetSeasonAndPersonalBest(Competitor competitor, Segment segment)
        {
            decimal? seasonBest;
            decimal? personalBest;
            string pos;

            if (segment.IsFreeSegment())
            {
                seasonBest = competitor.Statistic?.SeasonBestFree;
                personalBest = competitor.Statistic?.PersonalBestFree;
                pos = "1";
            }
            else
            {
                seasonBest = competitor.Statistic?.SeasonBestShort;
                personalBest = competitor.Statistic?.PersonalBestShort;
                pos = "2";
            }

            return new List<BaseExtension>
                {
                    new BaseExtension
                        {
                            Type = ENTRY,
                            Code = SEASON_BEST,
                            Pos = pos,
                            Value = GetBestValue(seasonBest)
                        },
                    new BaseExtension
                        {
                            Type = ENTRY,
                            Code = PERSONAL_BEST,
                            Pos = pos,
                            Value = GetBestValue(personalBest)
                        }
                };
        }

        /// <summary>
        /// The detail order is fixed: music, COACH and COACH_TV, season and personal best, world
        /// rank, which is six extensions for every competitor.
        /// </summary>
        private static IEnumerable<BaseExtension> GetStartListDetails(Competitor competitor, Segment segment)
        {
            List<BaseExtension> unitBaseExtensions = new List<BaseExtension>();
            unitBaseExtensions.AddRange(GetMusic(competitor, segment));
            unitBaseExtensions.AddRange(GetCoachesString(competitor));
            unitBaseExtensions.AddRange(GetSeasonAndPersonalBest(competitor, segment));
            unitBaseExtensions.AddRange(GetWorldRank(competitor, segment.ParentCategory));
            return unitBaseExtensions;
        }

        /// <summary>
        /// IsStarting is always true, and the start number serves as Order and, formatted, as
        /// Position. Start time and warmup group row are filled only when a schedule entry was
        /// found.
        /// </summary>
        private BaseStart GetStartListInformation(SegmentRank segmentRank, TimeEntry timeEntry = null)
        {
            CompetitorResult unitResult = segmentRank.CompetitorResult;
            Competitor unitCompetitor = segmentRank.Competitor.GetParticipatingCompetitor(segmentRank.Segment, unitResult.Competitor);
            Segment segment = segmentRank.Segment;
            IEnumerable<BaseExtension> startListDetails = GetStartListDetails(unitCompetitor, segment);
            IEnumerable<BaseElement> plannedElements = GetPlannedElements(unitCompetitor, segment);
            var start = new BaseStart
            {
                IsStarting = true,
                Order = unitResult.StartNumber,
                Position = unitResult.StartNumber.ToTsfSortOrder()
            };
            start.StartTime = timeEntry != null ? timeEntry.Start.ToTsfTimeWithColons() : null;
            start.Row = timeEntry != null ? timeEntry.WarmupGroup.ToTsfSortOrder() : null;
            start.Details.AddRange(startListDetails);
            start.PlannedElements.AddRange(plannedElements);
            return start;
        }

        /// <summary>
        /// Builds team standings after a segment, skipping teams with no entry in the segment's
        /// category. Each row gets rank or IRM, Q or FNR, qualification points, numbered team
        /// members with per-segment details, and a medal under the same OFFICIAL and
        /// last-official-segment rule as individual standings. As a side effect it flags already
        /// published segment rows whose scores do not count for the team as discarded and sends
        /// those segment results again.
        /// </summary>
        private IList<BaseCompleteResult> GetTeamCumulativeResults(CompetitionEvent competitionEvent, Segment segment, BaseXOfYStatusKind baseXofYStatusKind)
        {
            List<BaseCompleteResult> baseCompleteResults = new List<BaseCompleteResult>();
            CompetitionSetting competitionSetting = competitionEvent.CompetitionSetting;
            string previousRank = string.Empty;
            Category category = segment.ParentCategory;
            IEnumerable<TeamRank> teamRanks = TeamRankingCalcFactory.Create(segment).Calculate();
            bool isMedalSegment = IsMedalSegment(segment);
            foreach (TeamRank rank in teamRanks)
            {
                Team team = rank.Team;

                // A team appears only if some entry of the category has that team as competitor.
                if (category.Entries.FirstOrDefault(entry1 => Equals(entry1.Competitor, team)) == null)
                {
                    continue;
                }

                // Total sort order of the team rank fixes the row position for ranked and unranked
                // teams alike.
                int currentSortOrder = rank.TotalSortOrder;
                BaseCompleteResult baseCompleteResult = new BaseCompleteResult
                {
                    Result = new BaseResult
                    {
                        Order = currentSortOrder
                    },
                    ParticipantId = GetParticipantId(competitionEvent.CompetitionSetting, team)
                };

                string tsfRank = rank.TotalRank.ToTsfRank();
                string points = rank.TotalTeamPoints.ToTsfPoints();

                BaseResult baseResult = baseCompleteResult.Result;
                List<SegmentRank> segmentRanks = rank.GetAllSegmentRanks().ToList();
                // Ranked: rank with tie flag and total team points. Otherwise a non-active entry
                // status gives an IRM and position; an active team with any non-active segment
                // performance keeps only its position; an active team with all segments active and
                // no rank gets no Rank object.
                if (rank.TotalRank > 0)
                {
                    baseResult.Rank = new BaseRank
                    {
                        Rank = tsfRank,
                        RankOrder = currentSortOrder,
                        IsEqual = IsRankEqual(tsfRank, previousRank)
                    };
                    baseResult.Result = points;
                    previousRank = tsfRank;
                }
                else if (rank.EntryStatus != EntryStatus.Active)
                {
                    baseResult.IRM = GetInvalidResultMarkName(rank.EntryStatus);
                    baseResult.Rank = new BaseRank
                    {
                        RankOrder = currentSortOrder
                    };
                }
                else if (segmentRanks.Any(segmentRank => segmentRank.Status != PerformanceStatus.Active))
                {
                    baseResult.Rank = new BaseRank
                    {
                        RankOrder = currentSortOrder
                    };
                }

                // Q marks a team that reached the final. FNR is added only once all qualification
                // segments are finished, so teams are not marked while qualification is still
                // running.
                bool allSegmentsInTeamEventFinished = competitionEvent.AllQualificationSegmentsInTeamEventFinished();
                if (rank.FinalReached)
                {
                    baseResult.QualificationMark = "Q";
                }
                else if (allSegmentsInTeamEventFinished)
                {
                    baseResult.ResultCode = "FNR";
                }

                int qualificationTotalTeamPoints = rank.QualificationTotalTeamPoints;
                // Qualification points go into Value only when positive and only after
                // qualification is finished; 0 points shows nothing.
                if (qualificationTotalTeamPoints > 0 && allSegmentsInTeamEventFinished)
                {
                    baseResult.Value = qualificationTotalTeamPoints.ToTsfPoints();
                }

                // Members are numbered from 1 in the order returned. A couple becomes a TEAM
                // member that holds lady (1) and man (2) as ATHLETE entries; a single skater
                // becomes an ATHLETE member.
                IEnumerable<KeyValuePair<TeamMember, Category>> teamMembers = rank.Team.GetParticipatingTeamMembers(competitionEvent);
                int order = 1;

                foreach (KeyValuePair<TeamMember, Category> kvp in teamMembers)
                {
                    Competitor competitor = kvp.Key.Competitor;

                    // Details are built from the team's own TeamMember for this competitor and
                    // list the segments the member skates in.
                    IEnumerable<BaseExtension> teamMemberDetails = TeamMemberDetails(competitionEvent, rank.Team.Members[competitor]);

                    if (competitor is Couple couple)
                    {
                        var teamMemberResult = new BaseTeamMembersDetailedResult
                        {
                            ParticipantId = GetParticipantId(competitionSetting, competitor),
                            ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.TEAM,
                            Start = new BaseStart
                            {
                                Order = order++,
                            },
                        };

                        teamMemberResult.Start.Details.AddRange(teamMemberDetails);

                        teamMemberResult.Members.Add(new BaseDetailedResult
                        {
                            ParticipantId = GetParticipantId(competitionSetting, couple.Lady),
                            ParticipantType = BaseDetailedResultParticipantTypeKind.ATHLETE,
                            Start = new BaseStart
                            {
                                Order = 1
                            }
                        });
                        teamMemberResult.Members.Add(new BaseDetailedResult
                        {
                            ParticipantId = GetParticipantId(competitionSetting, couple.Man),
                            ParticipantType = BaseDetailedResultParticipantTypeKind.ATHLETE,
                            Start = new BaseStart()
                            {
                                Order = 2
                            }
                        });

                        baseCompleteResult.Members.Add(teamMemberResult);
                    }
                    else
                    {
                        var teamMemberResult = new BaseTeamMembersDetailedResult
                        {
                            ParticipantId = GetParticipantId(competitionSetting, competitor),
                            ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE,
                            Start = new BaseStart
                            {
                                Order = order++,
                                
                            }
                        };
                        teamMemberResult.Start.Details.AddRange(teamMemberDetails);
                        baseCompleteResult.Members.Add(teamMemberResult);
                    }
                }

                // Rows not in SegmentRanksUsed are discarded for the team total. For each one with
                // a team member, the RE_ result of the segment passed in is read back from the
                // bus, the member's row is flagged IsDiscarded when it exists and the rank is
                // positive, and the whole result is queued to be sent again.
                List<IDataTransportType> relTeamResults = new List<IDataTransportType>();
                foreach (SegmentRank unitRank in segmentRanks)
                {
                    bool isDiscarded = !rank.SegmentRanksUsed.Contains(unitRank);
                    if (isDiscarded)
                    {
                        string resultId = GetUnitResultId(segment);
                        CompetitorResult unitResult = unitRank.CompetitorResult;
                        TeamMember teamMember = team.GetParticipatingTeamMember(unitRank.Segment, unitResult.Competitor);
                        if (teamMember != null)
                        {
                            Result segmentResult = BusWrapper.GetResultById(RESULT_ID + resultId);
                            BaseCompleteResult segmentBaseCompleteResult = segmentResult?.Results
                                .FirstOrDefault(completeResult => string.Equals(completeResult.ParticipantId,
                                    GetParticipantId(competitionSetting, teamMember.Competitor)));
                            if (segmentBaseCompleteResult != null && unitRank.Rank > 0)
                            {
                                segmentBaseCompleteResult.Result.IsDiscarded = isDiscarded;
                                relTeamResults.Add(segmentResult);
                            }
                        }
                    }
                }

                // Sent once per team, possibly with an empty list, before the team row is added to
                // the standings.
                BusWrapper.BulkUpdate(relTeamResults);

                if (CanAddMedals(baseXofYStatusKind) && isMedalSegment)
                {
                    baseCompleteResult.Medal = GetMedalKind(rank.TotalRank);
                }

                baseCompleteResults.Add(baseCompleteResult);
            }

            return baseCompleteResults;
        }

        /// <summary>
        /// CU_ plus the unit result id; used for both team and non-team cumulative standings.
        /// </summary>
        private Result GetUnitCumulativeResultTransport(Segment segment)
        {
            string unitResultId = GetUnitResultId(segment);
            return new Result
            {
                ResultId = CUMULATIVE_RESULT_ID + unitResultId,
                Type = ResultTypeKind.CUMULATIVE
            };
        }

        /// <summary>
        /// Same rule as the cumulative record indicators, applied to segment rows: season best
        /// takes order 1 when present, personal best the next order.
        /// </summary>
        private static IEnumerable<BaseRecord> GetUnitRecordIndicators(BestPerformance bestPerformance)
        {
            int index = 1;
            List<BaseRecord> baseRecords = new List<BaseRecord>();
            if (bestPerformance != null && bestPerformance.NewSeasonBest)
            {
                // we need at least two fields, so we do an index++. Otherwise, we would need to switch between "results.rankInd" and "results.cell"
                baseRecords.Add(new BaseRecord
                {
                    Order = index++,
                    RecordTypeId = SEASON_BEST
                });
            }

            if (bestPerformance == null || !bestPerformance.NewPersonalBest)
            {
                return baseRecords;
            }
            baseRecords.Add(new BaseRecord
            {
                Order = index,
                RecordTypeId = PERSONAL_BEST
            });
            return baseRecords;
        }

        /// <summary>
        /// Fills the result part of a segment row. A competitor who still needs to run gets only
        /// the sort order. A ranked one gets rank, the calculator's tie flag, total score, a team
        /// Value, record indicators, qualification mark and judged elements; an unranked one gets
        /// its IRM and team points.
        /// </summary>
        private BaseResult GetUnitResultInformation(SegmentRank segmentRank)
        {
            CompetitorResult unitResult = segmentRank.CompetitorResult;
            int sortOrder = segmentRank.SortOrder;
            BaseResult baseResult = new BaseResult
            {
                Order = sortOrder
            };
            // ignore the event when there is no valid result
            if (unitResult.NeedsToRun())
            {
                return baseResult;
            }

            if (segmentRank.Rank > 0)
            {
                baseResult.Rank = new BaseRank
                {
                    Rank = segmentRank.Rank.ToTsfRank(),
                    IsEqual = segmentRank.IsRankEqual,
                    RankOrder = sortOrder
                };
                // Segment total score; unlike cumulative rows, ties come from
                // segmentRank.IsRankEqual rather than from comparing rank text.
                baseResult.Result = segmentRank.TotalScore.ToTsfScore();
                Team team = segmentRank.Competitor as Team;
                TeamMember teamMember = team?.GetParticipatingTeamMember(segmentRank.Segment, unitResult.Competitor);
                // Value precedence: positive team points first, then a team IRM on the competitor
                // result, then an IRM of the participating team member; when none applies, Value
                // stays unset.
                if (segmentRank.TeamPoints > 0)
                {
                    baseResult.Value = segmentRank.TeamPoints.ToTsfPoints();
                }
                else if (segmentRank.CompetitorResult.HasTeamIrm(segmentRank.Segment.ParentCategory.ParentEvent.IsTeamCompetition))
                {
                    baseResult.Value = GetInvalidResultMarkName(segmentRank.Status);
                }
                else if (teamMember != null && teamMember.HasTeamMemberIrm())
                {
                    baseResult.Value = GetInvalidResultMarkName(teamMember.Status);
                }

                IEnumerable<BaseRecord> recordIndicators = GetUnitRecordIndicators(segmentRank.BestPerformance);
                baseResult.QualificationMark = GetQualificationMark(segmentRank);
                baseResult.RecordIndicators.AddRange(recordIndicators);
                // The executed-program calculator supplies values for the judged elements and is
                // released through the factory after they have been added.
                IExecutedProgramCalcBase valueCalcBase = ExecutedProgramCalcFactory.Create(unitResult.ExecutedProgram);
                ExecutedProgramValue valueInfo = valueCalcBase.GetExecutedProgramValue();
                IList<BaseElement> judgedElements = GetJudgesElements(unitResult, valueInfo);
                baseResult.JudgedElements.AddRange(judgedElements);
                ExecutedProgramCalcFactory.Dispose(valueCalcBase);
            }
            else
            {
                // Unranked but not waiting to run: the IRM comes from the segment status, and
                // Value still carries the formatted team points, even when they are zero.
                baseResult.IRM = GetInvalidResultMarkName(segmentRank.Status);
                baseResult.Value = segmentRank.TeamPoints.ToTsfPoints();
            }

            return baseResult;
        }

        /// <summary>
        /// One ENTRY extension with the world rank for the category level, empty when there is no
        /// statistic or no rank.
        /// </summary>
        private static IEnumerable<BaseExtension> GetWorldRank(Competitor competitor, Category category)
        {
            int? worldRank = competitor.Statistic?.GetWorldRank(category.Level);
            return new List<BaseExtension>
                {
                    new BaseExtension
                        {
                            Type = ENTRY,
                            Code = WORLD_RANK,
                            Value = worldRank.HasValue ? worldRank.Value.ToTsfRank() : string.Empty
                        }
                };
        }

        /// <summary>
        /// Builds the X-of-Y header: X finished events, Y total events, Last the participant of the
        /// current competitor result, and a local timestamp. The caller sets Status afterwards.
        /// When no current result exists, Last is computed from null.
        /// </summary>
        private BaseXOfY GetXofYStatus(CompetitionSetting competitionSetting, Segment segment)
        {
            ICompetitorResultFinder competitorResultFinder = CompetitorResultFinderFactory.Create(segment);
            CompetitorResult competitorResult = competitorResultFinder.GetCompetitorResult(SegmentCompetitorResult.Current);
            CompetitorResultFinderFactory.Dispose(competitorResultFinder);
            Competitor unitCompetitor = competitorResult?.Entry.Competitor;
            return new BaseXOfY
            {
                X = competitionSetting.GetNumberOfFinishedEvents(),
                Y = competitionSetting.GetNumberOfEvents(),
                Last = GetParticipantId(competitionSetting, unitCompetitor?.GetParticipatingCompetitor(segment, competitorResult.Competitor)),
                TimeStamp = new BaseDateTime
                {
                    DateTime = DateTime.Now.ToTsfDateTime()
                }
            };
        }

        /// <summary>
        /// True only for the category's last official segment, so medals are never attached for
        /// earlier segments.
        /// </summary>
        private static bool IsMedalSegment(Segment segment)
        {
            return Equals(segment.ParentCategory.GetLastOfficialSegment(), segment);
        }

        /// <summary>
        /// Tie when both ranks are non-empty and have equal text. Example: "3" after "3" gives
        /// true; "3" after "" (the first ranked row) gives false.
        /// </summary>
        private static bool IsRankEqual(string currentRank, string previousRank)
        {
            return !string.IsNullOrEmpty(currentRank) &&
                !string.IsNullOrEmpty(previousRank) &&
                string.Equals(currentRank, previousRank);
        }

        /// <summary>
        /// Publishes the non-team cumulative standing of one segment and re-points the category's
        /// event node. When the starting order is not ready, the CU result and its relations are
        /// removed; otherwise they are rebuilt and updated. Every CU-to-event relation of the
        /// category is then removed, and only the one for the last segment with a ready starting
        /// order and a CU result on the bus is added back, so the event node points at one
        /// cumulative result.
        /// </summary>
        private void PublishCumulativeResult(CompetitionSetting competitionSetting, Segment segment, BaseXOfYStatusKind baseXofYStatusKind, bool checkSegment)
        {
            string unitId = GetUnitId(segment);
            List<IDataTransportType> transportTypes = new List<IDataTransportType>();
            List<IDataTransportType> transportTypesForRemoval = new List<IDataTransportType>();
            Result unitCumulativeResultTransport = GetUnitCumulativeResultTransport(segment);
            IDataTransportType relTournamentNodeResult = GetRelTournamentNodeResult(unitCumulativeResultTransport.ResultId, unitId);
            IEnumerable<IDataTransportType> relResultResultList = GetLinkedResults(segment, unitCumulativeResultTransport.ResultId);

            // Not ready means nothing to show yet, so the CU result, its unit link and its segment
            // links are all queued for removal.
            if (!segment.IsStartingOrderReady())
            {
                transportTypesForRemoval.Add(unitCumulativeResultTransport);
                transportTypesForRemoval.Add(relTournamentNodeResult);
                transportTypesForRemoval.AddRange(relResultResultList);
            }
            else
            {
                IEnumerable<BaseCompleteResult> cumulativeResults = GetCumulativeResults(competitionSetting, segment, baseXofYStatusKind, checkSegment);
                unitCumulativeResultTransport.Results.AddRange(cumulativeResults);
                // The status header is built first and its Status is then overwritten with the
                // kind chosen by the caller.
                unitCumulativeResultTransport.Status = GetXofYStatus(competitionSetting, segment);
                unitCumulativeResultTransport.Status.Status = baseXofYStatusKind;
                transportTypes.Add(unitCumulativeResultTransport);
                transportTypes.Add(relTournamentNodeResult);
                transportTypes.AddRange(relResultResultList);
            }

            string eventId = GetEventId(segment.ParentCategory);
            ISet<Segment> segments = segment.ParentCategory.Segments;

            // The removal covers the CU-to-event relation of every segment in the category, the
            // current one included, before one is added back below.
            transportTypesForRemoval.AddRange(segments.Select(segmentInCategory => CUMULATIVE_RESULT_ID + GetUnitResultId(segmentInCategory))
                                                         .Select(resultId => GetRelTournamentNodeResult(resultId, eventId))
                                                         .ToList());

            // Removal is sent first and the update second; the lookup below runs after both, so it
            // already sees the CU result just updated.
            BusWrapper.BulkRemove(transportTypesForRemoval);
            BusWrapper.BulkUpdate(transportTypes);
            transportTypes.Clear();
            Segment lastSegment = null;
            // Keeps the last segment in enumeration order that has a ready starting order and a CU
            // result found on the bus.
            foreach (Segment segmentInCategory in segments)
            {
                string unitResultId = CUMULATIVE_RESULT_ID + GetUnitResultId(segmentInCategory);
                Result unitResultById = BusWrapper.GetResultById(unitResultId);
                if (segmentInCategory.IsStartingOrderReady() && unitResultById != null)
                {
                    lastSegment = segmentInCategory;
                }
            }

            if (lastSegment != null)
            {
                IDataTransportType relCategoryTournamentNodeResult = GetRelTournamentNodeResult(CUMULATIVE_RESULT_ID + GetUnitResultId(lastSegment), eventId);
                transportTypes.Add(relCategoryTournamentNodeResult);
            }

            BusWrapper.BulkUpdate(transportTypes);
        }

        /// <summary>
        /// Chooses the status and the publish path. The schedule is computed first because the
        /// status strategies read it. A start list always gives STARTLIST. Team events go to the
        /// team publisher; non-team ones use checkSegment = isStartList or isPostSegment, so a
        /// start list of the free segment shows the standing after the short one.
        /// </summary>
        private void PublishCumulativeResult(CompetitionEvent competitionEvent, Segment segment, bool isStartList, bool isPostSegment)
        {
            bool isTeamCompetition = competitionEvent.IsTeamCompetition;
            ISegmentScheduleCalc segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            SegmentSchedule timeSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

            if (isTeamCompetition)
            {
                // Team and non-team events use different cumulative status strategies; each is
                // released as soon as its status has been read.
                Helper.ITsfResultStatusCumulative tsfResultStatusCumulative = TsfResultStatusCumulativeFactory.GetTsfResultStatusCumulativeTeam();
                // A start list forces status STARTLIST. Otherwise the cumulative status comes from
                // the team or non-team strategy, and each is released right after use.
                BaseXOfYStatusKind baseXofYStatusKind = isStartList ? BaseXOfYStatusKind.STARTLIST : Mapper.Map<BaseXOfYStatusKind>(tsfResultStatusCumulative.GetResultStatus(segment, timeSchedule));
                TsfResultStatusCumulativeFactory.Release(tsfResultStatusCumulative);
                PublishTeamCumulativeResult(competitionEvent, segment, baseXofYStatusKind);
            }
            else
            {
                Helper.ITsfResultStatusCumulative tsfResultStatusCumulative = TsfResultStatusCumulativeFactory.GetTsfResultStatusCumulativeNonTeam();
                BaseXOfYStatusKind baseXofYStatusKind = isStartList ? BaseXOfYStatusKind.STARTLIST : Mapper.Map<BaseXOfYStatusKind>(tsfResultStatusCumulative.GetResultStatus(segment, timeSchedule));
                TsfResultStatusCumulativeFactory.Release(tsfResultStatusCumulative);
                PublishCumulativeResult(competitionEvent.CompetitionSetting, segment, baseXofYStatusKind, isStartList || isPostSegment);
            }
        }

        /// <summary>
        /// Republishes the standing of every segment in the non-team event, never as a start list
        /// and without the previous-segment fallback.
        /// </summary>
        private void PublishCumulativeResults(CompetitionSetting competitionSetting)
        {
            CompetitionEvent competition = competitionSetting.GetNonTeamCompetition();
            IEnumerable<Segment> segments = competition?.GetAllSegments() ?? new List<Segment>();
            foreach (Segment segment in segments)
            {
                PublishCumulativeResult(competition, segment, false, false);
            }
        }

        /// <summary>
        /// Publishes the final ranking of a category. The RA result, its event link and its CU link
        /// are queued for removal for every segment. Then, if some free segment is finished, one
        /// ranking is built for the last one from cumulative standings with the ranking status and
        /// queued for update. A category with no finished free segment ends up with no ranking.
        /// </summary>
        private void PublishRanking(CompetitionSetting competitionSetting, Category unitCategory, bool checkSegment)
        {
            List<IDataTransportType> transportsToPublish = new List<IDataTransportType>();
            List<IDataTransportType> transportsToRemove = new List<IDataTransportType>();
            ISet<Segment> segments = unitCategory.Segments;
            foreach (Segment segment in segments)
            {
                string eventId = GetEventId(segment.ParentCategory);
                string resultId = RANKING_ID + GetUnitResultId(segment);
                Result rankingTransport = GetRankingTransport(segment);
                transportsToRemove.Add(rankingTransport);
                transportsToRemove.Add(GetRelTournamentNodeResult(resultId, eventId));

                // rel_Result_Result -> this is the link between the segment to the ranking
                string cumulativeResult = CUMULATIVE_RESULT_ID + GetUnitResultId(segment);
                // The relation places the segment's CU result under the RA result at order 1; this
                // removal entry matches the one built when the ranking is published.
                transportsToRemove.Add(GetRelResultResult(cumulativeResult, resultId, 1));
            }

            Segment lastSegment = null;
            foreach (Segment segment in segments)
            {
                // Last finished free segment in enumeration order; a category with no free segment
                // never gets a ranking.
                if (segment.IsFreeSegment() && segment.IsFinished())
                {
                    lastSegment = segment;
                }
            }

            if (lastSegment != null)
            {
                string eventId = GetEventId(lastSegment.ParentCategory);
                string resultId = RANKING_ID + GetUnitResultId(lastSegment);
                Result rankingTransport = GetRankingTransport(lastSegment);
                IDataTransportType relCategoryTournamentNodeResult = GetRelTournamentNodeResult(resultId, eventId);
                // rel_Result_Result -> this is the link between the segment to the ranking
                string cumulativeResult = CUMULATIVE_RESULT_ID + GetUnitResultId(lastSegment);
                IDataTransportType relResultResult = GetRelResultResult(cumulativeResult, rankingTransport.ResultId, 1);
                Helper.ITsfResultStatusCumulative tsfResultStatusCumulative =
                    TsfResultStatusCumulativeFactory.GetTsfResultStatusCumulativeNonTeam();
                    // The status comes from the ranking-specific method of the non-team strategy,
                    // not from the cumulative one.
                    BaseXOfYStatusKind baseXofYStatusKind = Mapper.Map<BaseXOfYStatusKind>(tsfResultStatusCumulative.GetRankingResultStatus(lastSegment));
                TsfResultStatusCumulativeFactory.Release(tsfResultStatusCumulative);
                IEnumerable<BaseCompleteResult> cumulativeResults = GetCumulativeResults(competitionSetting, lastSegment, baseXofYStatusKind, checkSegment);
                rankingTransport.Results.AddRange(cumulativeResults);
                rankingTransport.Status = GetXofYStatus(competitionSetting, lastSegment);
                rankingTransport.Status.Status = baseXofYStatusKind;
                transportsToPublish.Add(rankingTransport);
                transportsToPublish.Add(relCategoryTournamentNodeResult);
                transportsToPublish.Add(relResultResult);
            }

            // The removal list also holds lastSegment's ranking, so the update must follow it for
            // that ranking to be sent last.
            BusWrapper.BulkRemove(transportsToRemove);
            BusWrapper.BulkUpdate(transportsToPublish);
        }

        private void PublishRankings(CompetitionSetting competitionSetting, bool isPostSegment)
        {
            // The category list is copied before iterating; a missing non-team event gives no
            // categories and publishes nothing.
            IEnumerable<Category> categories = competitionSetting.GetNonTeamCompetition()?.Categories.ToList() ?? new List<Category>();
            foreach (Category category in categories)
            {
                PublishRanking(competitionSetting, category, isPostSegment);
            }
        }

        /// <summary>
        /// Publishes one segment result. Without a starting order, the result and its unit link are
        /// removed, and only for a start list are race and progress infos cleared as well.
        /// Otherwise race and progress infos are cleared while no one has scored, and the result is
        /// rebuilt with STARTLIST or the computed status and updated.
        /// </summary>
        private void PublishResult(CompetitionSetting competitionSetting, Segment segment, bool isStartList)
        {
            List<IDataTransportType> transportTypes = new List<IDataTransportType>();
            List<IDataTransportType> transportTypesForRemoval = new List<IDataTransportType>();

            Result unitResultTransport = GetResultTransport(segment);
            string unitId = GetUnitId(segment);
            IDataTransportType relTournamentNodeResult = GetRelTournamentNodeResult(unitResultTransport.ResultId, unitId);

            // The schedule is built before the branch because both clearing race infos and
            // computing the status read it.
            ISegmentScheduleCalc segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            SegmentSchedule timeSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

            if (!segment.IsStartingOrderReady())
            {
                transportTypesForRemoval.Add(unitResultTransport);
                transportTypesForRemoval.Add(relTournamentNodeResult);
                BusWrapper.BulkRemove(transportTypesForRemoval);
                if (!isStartList)
                {
                    // A normal publish without a starting order stops after the removal; race and
                    // progress infos are cleared only for a start list.
                    return;
                }

                RemoveRaceInfos(segment, timeSchedule);
                RemoveProgressInfoEventArgs(segment);
            }
            else
            {
                // Before any scoring, race and progress infos are cleared here too, even though
                // the result itself is published.
                if (segment.NoOneHasScoringDone())
                {
                    RemoveRaceInfos(segment, timeSchedule);
                    RemoveProgressInfoEventArgs(segment);
                }

                // A start list forces STARTLIST; otherwise the ResultStatus strategy decides from
                // the segment and its schedule.
                BaseXOfYStatusKind baseXofYStatusKind = isStartList ? BaseXOfYStatusKind.STARTLIST :
                                                            Mapper.Map<BaseXOfYStatusKind>(ResultStatus.GetResultStatus(segment, timeSchedule));
                IEnumerable<BaseCompleteResult> results = GetResults(competitionSetting, segment, timeSchedule);
                unitResultTransport.Results.AddRange(results);
                unitResultTransport.Status = GetXofYStatus(competitionSetting, segment);
                unitResultTransport.Status.Status = baseXofYStatusKind;
                transportTypes.Add(unitResultTransport);
                transportTypes.Add(relTournamentNodeResult);
                BusWrapper.BulkUpdate(transportTypes);
            }
        }

        /// <summary>
        /// Each segment goes through the normal, non-start-list path.
        /// </summary>
        private void PublishResults(CompetitionSetting competitionSetting)
        {
            IEnumerable<Segment> segments = competitionSetting.GetAllSegments();
            foreach (Segment segment in segments)
            {
                PublishResult(competitionSetting, segment);
            }
        }

        /// <summary>
        /// Publishes the team cumulative standing of one segment and maintains two layers of links:
        /// RE_ segment results under this segment's CU result and under the phase CU result, and CU
        /// or phase results under phase, unit and event nodes. All links are first detached, then
        /// the right ones are attached again depending on which segments have started and whether
        /// qualification is finished.
        /// </summary>
        private void PublishTeamCumulativeResult(CompetitionEvent teamCompetitionEvent, Segment currentSegment, BaseXOfYStatusKind baseXofYStatusKind)
        {
            string unitId = GetUnitId(currentSegment);
            Result unitCumulativeResultTransport = GetUnitCumulativeResultTransport(currentSegment);
            Result phaseCumulativeResult = GetPhaseCumulativeResultTransport(currentSegment);
            List<IDataTransportType> transportTypes = new List<IDataTransportType>();
            List<IDataTransportType> publishedSegment2PhaseRel = new List<IDataTransportType>();
            List<IDataTransportType> transportTypesForRemoval = new List<IDataTransportType>();


            IDataTransportType relTournamentNodeResult = GetRelTournamentNodeResult(unitCumulativeResultTransport.ResultId, unitId);
            IDataTransportType relTournamentNodeResultPhaseResult = GetRelTournamentNodeResult(phaseCumulativeResult.ResultId, unitId);

            // Segments of the team event are ordered by start time, so the link orders and the
            // last-segment choices below follow competition order.
            List<Segment> segmentsInTeamEvent = teamCompetitionEvent.GetAllSegments().OrderBy(segment1 => segment1.StartTime).ToList();
            List<IDataTransportType> relResultResult = new List<IDataTransportType>();

            List<IDataTransportType> relSegment2SegmentsList = new List<IDataTransportType>();
            List<IDataTransportType> relSegment2PhaseList = new List<IDataTransportType>();
            List<IDataTransportType> publishedSegment2SegmentsList = new List<IDataTransportType>();
            List<IDataTransportType> publishedSegment2PhaseList = new List<IDataTransportType>();

            // order grows by two per segment: the first segment gets 1 under the unit CU and 2
            // under the phase CU, the second 3 and 4, and so on.
            int order = 1;
            bool stageNotFound = false;
            foreach (Segment relResultSegment in segmentsInTeamEvent)
            {
                string relResultSegmentResultId = RESULT_ID + GetUnitResultId(relResultSegment);
                IDataTransportType relResultResultRelSegments = GetRelResultResult(relResultSegmentResultId, unitCumulativeResultTransport.ResultId, order++);
                relSegment2SegmentsList.Add(relResultResultRelSegments);
                IDataTransportType relResultResultRelPhases = GetRelResultResult(relResultSegmentResultId, phaseCumulativeResult.ResultId, order++);
                relSegment2SegmentsList.Add(relResultResultRelPhases);
                // Up to and including currentSegment, links are kept for publishing, but only when
                // that segment's RE_ result exists on the bus; for later segments the links are
                // collected for removal. The flag flips after the current segment has been
                // handled, so it belongs to the first group.
                if (!stageNotFound)
                {
                    if (BusWrapper.GetResultById(relResultSegmentResultId) != null)
                    {
                        publishedSegment2SegmentsList.Add(relResultResultRelSegments);
                        publishedSegment2PhaseList.Add(relResultResultRelPhases);
                    }
                }
                else
                {
                    relSegment2PhaseList.Add(relResultResultRelSegments);
                    relResultResult.Add(relResultResultRelPhases);
                }

                if (currentSegment.Equals(relResultSegment))
                {
                    stageNotFound = true;
                }
            }

            // No starting order: both CU results, their unit links and every segment link built
            // above are queued for removal.
            if (!currentSegment.IsStartingOrderReady())
            {

                transportTypesForRemoval.Add(unitCumulativeResultTransport);
                transportTypesForRemoval.Add(relTournamentNodeResult);
                transportTypesForRemoval.Add(phaseCumulativeResult);
                transportTypesForRemoval.Add(relTournamentNodeResultPhaseResult);
                transportTypesForRemoval.AddRange(relSegment2SegmentsList);
            }
            else
            {
                // Both CU results get the same rows and share one BaseXOfY instance, so setting
                // phaseCumulativeResult.Status.Status later also changes the Status object held by
                // the unit result.
                IList<BaseCompleteResult> cumulativeResults = GetTeamCumulativeResults(teamCompetitionEvent, currentSegment, baseXofYStatusKind);
                BaseXOfY baseXofY = GetXofYStatus(teamCompetitionEvent.CompetitionSetting, currentSegment);
                unitCumulativeResultTransport.Results.AddRange(cumulativeResults);
                unitCumulativeResultTransport.Status = baseXofY;
                unitCumulativeResultTransport.Status.Status = baseXofYStatusKind;
                phaseCumulativeResult.Results.AddRange(cumulativeResults);
                phaseCumulativeResult.Status = baseXofY;
                transportTypes.Add(unitCumulativeResultTransport);
                transportTypes.Add(relTournamentNodeResult);
                transportTypes.AddRange(publishedSegment2SegmentsList);
                transportTypesForRemoval.AddRange(relSegment2PhaseList);
                // The phase result and its links are held back here and sent only after the checks
                // below, once qualification is finished and the current segment is the last short
                // one.
                publishedSegment2PhaseRel.Add(phaseCumulativeResult);
                publishedSegment2PhaseRel.Add(relTournamentNodeResultPhaseResult);
                publishedSegment2PhaseRel.AddRange(publishedSegment2PhaseList);
                transportTypesForRemoval.AddRange(relResultResult);
            }

            // Every CU result is detached from both its phase and its event node before deciding
            // which ones to attach again.
            foreach (Segment segmentInEvent in segmentsInTeamEvent)
            {
                string phaseId = GetPhaseId(segmentInEvent);
                string eventId = GetEventId(segmentInEvent.ParentCategory);
                string cumulativeResultId = CUMULATIVE_RESULT_ID + GetUnitResultId(segmentInEvent);
                transportTypesForRemoval.Add(GetRelTournamentNodeResult(cumulativeResultId, phaseId));
                transportTypesForRemoval.Add(GetRelTournamentNodeResult(cumulativeResultId, eventId));
            }

            BusWrapper.BulkRemove(transportTypesForRemoval);
            transportTypesForRemoval.Clear();
            BusWrapper.BulkUpdate(transportTypes);
            transportTypes.Clear();

            Segment lastSegment = null;
            Segment lastSegmentWithFinalScore = null;
            Segment lastFreeSkatingSegment = null;

            // A second removal pass also detaches each phase CU result from its phase node, so no
            // phase node keeps an older link.
            foreach (Segment segmentInEvent in segmentsInTeamEvent)
            {
                string cumulativeResultId = CUMULATIVE_RESULT_ID + GetUnitResultId(segmentInEvent);
                string eventId = GetEventId(segmentInEvent.ParentCategory);
                transportTypesForRemoval.Add(GetRelTournamentNodeResult(cumulativeResultId, eventId));
                string phaseId = GetPhaseId(segmentInEvent);
                transportTypesForRemoval.Add(GetRelTournamentNodeResult(cumulativeResultId, phaseId));
                transportTypesForRemoval.Add(GetRelTournamentNodeResult(CUMULATIVE_RESULT_ID + GetPhaseResultId(segmentInEvent), phaseId));
            }

            BusWrapper.BulkRemove(transportTypesForRemoval);
            transportTypesForRemoval.Clear();

            // Among segments with a ready starting order, a CU result on the bus and a started or
            // finished state, this tracks the last short, the last free and the last overall, in
            // start time order.
            foreach (Segment segmentInEvent in segmentsInTeamEvent)
            {
                string cumulativeResultId = CUMULATIVE_RESULT_ID + GetUnitResultId(segmentInEvent);
                Result cumulativeResult = BusWrapper.GetResultById(cumulativeResultId);
                if (segmentInEvent.IsStartingOrderReady() && cumulativeResult != null)
                {
                    if (segmentInEvent.HasStarted() || segmentInEvent.IsFinished())
                    {
                        if (segmentInEvent.IsShortSegment())
                        {
                            lastSegmentWithFinalScore = segmentInEvent;
                        }

                        if (segmentInEvent.IsFreeSegment())
                        {
                            lastFreeSkatingSegment = segmentInEvent;
                        }

                        lastSegment = segmentInEvent;
                    }
                }
            }

            // Once all qualification segments are finished, the phase node shows the phase CU of
            // the last short segment. Before that, the held-back phase links are removed and the
            // phase node shows the unit CU of that short segment instead.
            if (lastSegmentWithFinalScore != null)
            {
                string phaseId = GetPhaseId(lastSegmentWithFinalScore);
                if (teamCompetitionEvent.AllQualificationSegmentsInTeamEventFinished())
                {
                    BaseXOfYStatusKind status = baseXofYStatusKind;
                    if (lastSegmentWithFinalScore.IsFinished())
                    {
                        // For a finished segment the status is derived from the segment: official
                        // with provisional result status gives PROVISIONAL, official otherwise
                        // OFFICIAL, not official UNOFFICIAL; an unfinished one keeps the caller's
                        // status.
                        status = lastSegmentWithFinalScore.IsOfficial()
                                     ? lastSegmentWithFinalScore.ResultStatus == MelbeVex.Infrastructure.DomainModel.Competition.ResultStatus.Provisional ? BaseXOfYStatusKind.PROVISIONAL : BaseXOfYStatusKind.OFFICIAL
                                     : BaseXOfYStatusKind.UNOFFICIAL;
                    }

                    phaseCumulativeResult.Status.Status = status;
                    // The phase result and its links are published only when the current segment
                    // is that short segment; the CU link to the unit node is then removed, leaving
                    // the phase result attached to the unit node.
                    if (Equals(currentSegment, lastSegmentWithFinalScore))
                    {
                        BusWrapper.BulkUpdate(publishedSegment2PhaseRel);
                        publishedSegment2PhaseRel.Clear();
                        transportTypesForRemoval.Add(relTournamentNodeResult);
                        BusWrapper.BulkRemove(transportTypesForRemoval);
                        transportTypesForRemoval.Clear();
                    }

                    IDataTransportType finalPhase2PhaseResult = GetRelTournamentNodeResult(CUMULATIVE_RESULT_ID + GetPhaseResultId(lastSegmentWithFinalScore), phaseId);
                    transportTypes.Add(finalPhase2PhaseResult);
                }
                else
                {
                    BusWrapper.BulkRemove(publishedSegment2PhaseRel);
                    IDataTransportType partialPhase2PhaseResult = GetRelTournamentNodeResult(CUMULATIVE_RESULT_ID + GetUnitResultId(lastSegmentWithFinalScore), phaseId);
                    transportTypes.Add(partialPhase2PhaseResult);
                }
            }

            // The last free segment's unit CU is attached to its phase node, and the last started
            // segment of any type is attached to its event node.
            if (lastFreeSkatingSegment != null)
            {
                string phaseId = GetPhaseId(lastFreeSkatingSegment);
                IDataTransportType partialPhase2PhaseResult = GetRelTournamentNodeResult(CUMULATIVE_RESULT_ID + GetUnitResultId(lastFreeSkatingSegment), phaseId);
                transportTypes.Add(partialPhase2PhaseResult);
            }
            if (lastSegment != null)
            {
                string eventId = GetEventId(lastSegment.ParentCategory);
                IDataTransportType finalCategory2EventResult = GetRelTournamentNodeResult(CUMULATIVE_RESULT_ID + GetUnitResultId(lastSegment), eventId);
                transportTypes.Add(finalCategory2EventResult);
            }

            BusWrapper.BulkUpdate(transportTypes);
            transportTypes.Clear();
        }

        /// <summary>
        /// Segments are ordered by start time so the links are rebuilt in competition order, each
        /// through the team-aware PublishCumulativeResult overload.
        /// </summary>
        private void PublishTeamCumulativeResults(CompetitionSetting competitionSetting)
        {
            CompetitionEvent teamCompetition = competitionSetting.GetTeamCompetition();
            List<Segment> segments = teamCompetition?.GetAllSegments().OrderBy(segment => segment.StartTime).ToList() ?? new List<Segment>();
            foreach (Segment segment in segments)
            {
                PublishCumulativeResult(teamCompetition, segment, false, false);
            }
        }

        /// <summary>
        /// Like the category ranking, but for the whole team event: every RA result and its links
        /// are removed, and one ranking for the competition's last segment is published only after
        /// all team segments are finished, with rows from the team standings.
        /// </summary>
        private void PublishTeamRanking(CompetitionEvent teamCompetitionEvent)
        {
            List<IDataTransportType> transportsToPublish = new List<IDataTransportType>();
            List<IDataTransportType> transportsToRemove = new List<IDataTransportType>();
            IList<Segment> teamCompetitionList = teamCompetitionEvent.GetAllSegments().ToList();
            foreach (Segment segment in teamCompetitionList)
            {
                string eventId = GetEventId(segment.ParentCategory);
                string resultId = RANKING_ID + GetUnitResultId(segment);
                Result rankingTransport = GetRankingTransport(segment);
                transportsToRemove.Add(rankingTransport);
                transportsToRemove.Add(GetRelTournamentNodeResult(resultId, eventId));

                // rel_Result_Result -> this is the link between the segment to the ranking
                string cumulativeResult = CUMULATIVE_RESULT_ID + GetUnitResultId(segment);
                transportsToRemove.Add(GetRelResultResult(cumulativeResult, resultId, 1));
            }

            Segment lastSegment = null;
            // Before every team segment is finished, lastSegment stays null and the team event
            // ends up without a ranking.
            if (teamCompetitionEvent.AllSegmentsInTeamEventFinished())
            {
                lastSegment = teamCompetitionEvent.GetLastSegmentOfCompetition();
            }

            if (lastSegment != null)
            {
                Category parentCategory = lastSegment.ParentCategory;
                string eventId = GetEventId(parentCategory);
                string resultId = RANKING_ID + GetUnitResultId(lastSegment);
                Result rankingTransport = GetRankingTransport(lastSegment);
                IDataTransportType relCategoryTournamentNodeResult = GetRelTournamentNodeResult(resultId, eventId);
                // rel_Result_Result -> this is the link between the segment to the ranking
                string cumulativeResult = CUMULATIVE_RESULT_ID + GetUnitResultId(lastSegment);
                IDataTransportType relResultResult = GetRelResultResult(cumulativeResult, rankingTransport.ResultId, 1);
                Helper.ITsfResultStatusCumulative tsfResultStatusCumulative =
                    TsfResultStatusCumulativeFactory.GetTsfResultStatusCumulativeTeam();
                // The status comes from the ranking-specific method of the team strategy.
                BaseXOfYStatusKind baseXofYStatusKind = Mapper.Map<BaseXOfYStatusKind>(tsfResultStatusCumulative.GetRankingResultStatus(lastSegment));
                TsfResultStatusCumulativeFactory.Release(tsfResultStatusCumulative);
                IList<BaseCompleteResult> cumulativeResults = GetTeamCumulativeResults(teamCompetitionEvent, lastSegment, baseXofYStatusKind);
                rankingTransport.Results.AddRange(cumulativeResults);
                rankingTransport.Status = GetXofYStatus(teamCompetitionEvent.CompetitionSetting, lastSegment);
                rankingTransport.Status.Status = baseXofYStatusKind;
                transportsToPublish.Add(rankingTransport);
                transportsToPublish.Add(relCategoryTournamentNodeResult);
                transportsToPublish.Add(relResultResult);
            }

            BusWrapper.BulkRemove(transportsToRemove);
            BusWrapper.BulkUpdate(transportsToPublish);
        }

        /// <summary>
        /// Nothing happens when the setting has no team event.
        /// </summary>
        private void PublishTeamRankings(CompetitionSetting competitionSetting)
        {
            CompetitionEvent competitionEvent = competitionSetting.GetTeamCompetition();
            if (competitionEvent != null)
            {
                PublishTeamRanking(competitionEvent);
            }
        }

        /// <summary>
        /// Raises an internal event asking subscribers to drop the progress info kept for this
        /// segment id.
        /// </summary>
        private void RemoveProgressInfoEventArgs(Segment segment)
        {
            RemoveProgressInfoEventArgs args = new RemoveProgressInfoEventArgs
            {
                SegmentId = segment.Id
            };
            EventAggregator.GetEvent<RemoveProgressInfoEvent>().Publish(args);
        }

        /// <summary>
        /// Raises one removal event for competitor race info, then one per warmup entry keyed by
        /// its warmup group, and one per ice resurfacing entry keyed by its ice resurfacing number.
        /// </summary>
        private void RemoveRaceInfos(Segment segment, SegmentSchedule segmentSchedule)
        {
            RemoveRaceInfoEventArgs eventArgs = new RemoveRaceInfoEventArgs
            {
                Type = TimeEntry.Types.Competitor,
                SegmentId = segment.Id
            };
            EventAggregator.GetEvent<RemoveRaceInfoEvent>().Publish(eventArgs);
            foreach (TimeEntry record in segmentSchedule.Times.Where(entry => entry.Type == TimeEntry.Types.Warmup))
            {
                eventArgs = new RemoveRaceInfoEventArgs
                {
                    Type = record.Type,
                    SegmentId = segment.Id,
                    Number = record.WarmupGroup
                };
                EventAggregator.GetEvent<RemoveRaceInfoEvent>().Publish(eventArgs);
            }

            foreach (TimeEntry record in segmentSchedule.Times.Where(entry => entry.Type == TimeEntry.Types.IceResurfacing))
            {
                eventArgs = new RemoveRaceInfoEventArgs
                {
                    Type = record.Type,
                    SegmentId = segment.Id,
                    Number = record.IceResurfacing
                };
                EventAggregator.GetEvent<RemoveRaceInfoEvent>().Publish(eventArgs);
            }
        }

        /// <summary>
        /// Builds RSC extensions naming the segments a team member skates: the short segment of the
        /// category matching the member's participation type when in qualification, and the free
        /// segment of that category when in final. Example: a member in both gets two entries,
        /// short first; each carries the member's IRM description when one is set.
        /// </summary>
        private IEnumerable<BaseExtension> TeamMemberDetails(CompetitionEvent competitionEvent, TeamMember teamMember)
        {
            List<BaseExtension> teamMemberResult = new List<BaseExtension>();
            ISet<Category> categories = competitionEvent.Categories;
            string irm = teamMember.HasTeamMemberIrm() ? teamMember.Status.Description() : null;

            if (teamMember.IsInQualification)
            {
                // The first category of that type and its first short segment are used; when
                // either is missing, no entry is added.
                Segment qualificationSegment = categories?.FirstOrDefault(x => x.Type == teamMember.ParticipationType)?
                    .Segments.FirstOrDefault(x => x.IsShortSegment());
                if (qualificationSegment != null)
                {
                    teamMemberResult.Add(new BaseExtension
                    {
                        Code = TEAM_MEMBER_UNIT_CODE,
                        Value = ResultSystemCode.GetFrom(qualificationSegment, false),
                        IRM = irm,
                    });
                }
            }

            // A member not in the final returns after the optional qualification entry.
            if (!teamMember.IsInFinal)
            {
                return teamMemberResult;
            }

            Segment finalSegment = categories?.FirstOrDefault(x => x.Type == teamMember.ParticipationType)?
                .Segments.FirstOrDefault(x => x.IsFreeSegment());
            if (finalSegment != null)
            {
                teamMemberResult.Add(new BaseExtension
                {
                    Code = TEAM_MEMBER_UNIT_CODE,
                    Value = ResultSystemCode.GetFrom(finalSegment, false),
                    IRM = irm,
                });
            }

            return teamMemberResult;
        }

        #endregion
    }
}
