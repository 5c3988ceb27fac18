/*
 * Serves the run-segment hub methods, each of which opens an NHibernate session and transaction,
 * loads the segment or competitor result whose id usually comes from RunSegmentCache, and then
 * fires a state machine action, publishes Prism events, or saves changes. Most methods only read,
 * and they roll the transaction back when done. Lock or unlock of a judge, bonus setting and
 * status setting commit instead. RunSegmentCache is the state shared across calls: the selected
 * segment, current competitor result, selected start list order, last state and judge
 * confirmations. Selection and clock requests become state machine actions, expert resends become
 * expert and scoring events, and result changes become ResultChanged events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Event.Expert;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Exception;
using MelbeVex.Infrastructure.Workflow;
using MelbeVex.RunSegment.DtoConverter;
using Appccelerate.StateMachine;
using MelbeVex.Infrastructure;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.Publisher.ElementJudgeDetails;
using ServiceContracts.Publisher.LiveScores;
using ServiceContracts.RunPerformance;
using ServiceContracts.ExpertLegacy;
using MelbeVex.Infrastructure.Event.Scoring;
using NHibernate;

namespace MelbeVex.RunSegment
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class RunSegmentHub : Hub, IRunPerformanceManagement
    {
        /// <summary>
        /// Selection and clock requests from the hub end up here as an action plus
        /// StateMachineEventArgs; the hub itself moves no state.
        /// </summary>
        public IStateMachine<States, Actions> StateMachine { get; set; }

        public ICalculationCache CalculationCache { get; set; }

        public ILiveMessageCreatorFactory LiveMessageFactory { get; set; }

        public IMapper Mapper { get; set; }

        /// <summary>
        /// Most methods take the segment id and current competitor result id from here rather than
        /// from the request; SelectSegment, SelectStartListItem, SetIrmRunSegment, GetStartList and
        /// UpdateRunSegmentState use ids from the request.
        /// </summary>
        public IRunSegmentCache RunSegmentCache { get; set; }

        public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        public ICompleteDetailedPerformanceCreator CompleteDetailedPerformanceCreator { get; set; }

        public ISessionManager SessionManager { get; set; }

        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        public ILoggingWrapper LoggingWrapper { get; set; }

        // REQUEST: ChangeSegmentState

        public ChangeSegmentStateResponse ChangeSegmentState(ChangeSegmentStateRequest request)
        {
            // The mapping targets a nullable Actions, so a request action with no matching state
            // machine action yields null and ends the call with an empty response.
            var action = Mapper.Map<MelbeVex.Infrastructure.Workflow.Actions?>(request.Action);
            if (action == null)
            {
                LoggingWrapper.Error("No state machine action for " + request.Action);
                return new ChangeSegmentStateResponse();
            }
            
            // The order id is read before anything is fired, then used both in the event args and
            // to pick the returned item from the rebuilt start list.
            var orderId = RunSegmentCache.GetSelectedStartListOrderId();
            
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // A missing competitor result is only logged here because warmup, ice
                    // resurfacing and clock selections do not need it; the Competitor and
                    // CurrentSkater cases reject it below.
                    var competitorResult = session.Get<CompetitorResult>(RunSegmentCache.GetCurrentCompetitorResultId());

                    if (competitorResult == null)
                    {
                        LoggingWrapper.Info("CompetitorResult is null in Change Segment State: " + request.SelectionType);
                    }

                    // Unlike the competitor result, a missing segment ends every selection type,
                    // since the warmup and ice resurfacing args are built on it.
                    var segment = session.Get<Segment>(RunSegmentCache.GetSegmentId());

                    if (segment == null)
                    {
                        transaction.Rollback();
                        LoggingWrapper.Error("Segment is null in Change Segment State");
                        return new ChangeSegmentStateResponse();
                    }

                    // These default args carry the possibly null competitor result and order id;
                    // the warmup and ice resurfacing cases replace them with time-entry args bound
                    // to the segment, while the other cases keep them.
                    var eventArgs = new StateMachineEventArgs(competitorResult, orderId);

                    switch (request.SelectionType)
                    {
                        case StartListSelectionTypes.WarmupGroup:

                            eventArgs = new StateMachineEventArgs(TimeEntry.Types.Warmup, segment, orderId);
                            // LoadNoEntry on a warmup group switches the time entry type to
                            // Competitor, so the machine gets a competitor entry instead of a
                            // warmup one.
                            if (action == Actions.LoadNoEntry)
                            {
                                eventArgs = new StateMachineEventArgs(TimeEntry.Types.Competitor, segment, orderId);
                            }

                            break;

                        case StartListSelectionTypes.IceResurfacing:

                            eventArgs = new StateMachineEventArgs(TimeEntry.Types.IceResurfacing, segment, orderId);

                            break;

                        // The control view acts on the current skater.
                        case StartListSelectionTypes.Competitor:
                        case StartListSelectionTypes.CurrentSkater:

                            if (competitorResult == null)
                            {
                                LoggingWrapper.Error("CompetitorResult is null in Change Segment State");
                                transaction.Rollback();
                                return new ChangeSegmentStateResponse();
                            }
                            break;

                        // The clock buttons need no start list item: the clock is the one of the
                        // state the machine is in.
                        case StartListSelectionTypes.None:
                        case StartListSelectionTypes.Program:
                        case StartListSelectionTypes.CompetitionSegment:
                            break;
                        // Any other selection type, including ones a later mapping adds, is logged
                        // and rejected without firing.
                        default:
                            LoggingWrapper.Error("Start list item type not found.");
                            transaction.Rollback();
                            return new ChangeSegmentStateResponse();
                    }

                    // The adjusted duration is copied onto whichever args were chosen above, so it
                    // reaches the machine for every accepted selection type.
                    eventArgs.AdjustedDuration = request.AdjustedDuration;
                    StateMachine.Fire(action.Value, eventArgs);

                    // The transaction is rolled back after firing, so nothing is committed through
                    // this session by this method.
                    transaction.Rollback();
                }
            }

            // The start list is rebuilt for the cached segment after the fire; if no item has the
            // captured order id, FirstOrDefault leaves NextItem null.
            var getStartListResponse = GetStartList(new GetRunSegmentStartListRequest { SegmentId = RunSegmentCache.GetSegmentId() });

            var selectedItem = getStartListResponse.StartList.StartList.FirstOrDefault(item => item.OrderId.Equals(orderId));
            return new ChangeSegmentStateResponse { NextItem = selectedItem };
        }

        /// <summary>
        /// Reports who the cached current competitor result belongs to; with no such result the
        /// response keeps its defaults.
        /// </summary>
        public GetCurrentCompetitorResponse GetCurrentCompetitor(Request request)
        {
            var response = new GetCurrentCompetitorResponse();
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitorResult = session.Get<MelbeVex.Infrastructure.DomainModel.Performance.CompetitorResult>(RunSegmentCache.GetCurrentCompetitorResultId());
                    if (competitorResult != null)
                    {
                        var segment = competitorResult.ParentSegment;
                        var category = segment.ParentCategory;

                        // The entry's competitor is resolved to the one taking part in this
                        // segment; for a single skater the id returned is the person's id, for a
                        // couple, team or synchronized team it is that competitor's own id.
                        var participatingCompetitor = competitorResult.Entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor);

                        // A participating competitor of any other type leaves Id and
                        // CompetitorType unset, while CategoryType below is still filled.
                        switch (participatingCompetitor)
                        {
                            case MelbeVex.Infrastructure.DomainModel.Athletes.Single singleSkater:
                                response.Id = singleSkater.Person.Id;
                                response.CompetitorType = CompetitorType.Person;
                                break;
                            case Couple:
                                response.Id = participatingCompetitor.Id;
                                response.CompetitorType = CompetitorType.Couple;
                                break;
                            case Team:
                                response.Id = participatingCompetitor.Id;
                                response.CompetitorType = CompetitorType.Team;
                                break;
                            case SynchronizedTeam:
                                response.Id = participatingCompetitor.Id;
                                response.CompetitorType = CompetitorType.SynchronizedTeam;
                                break;
                        }

                        response.CategoryType = Mapper.Map<CategoryTypeDto>(category.Type);
                    }

                    transaction.Rollback();
                }
            }

            return response;
        }

        public GetDetailedPerformanceResponse GetDetailedPerformance(Request request)
        {
            // The response starts with empty collections so callers get non-null lists when no
            // current competitor result exists; otherwise it is replaced whole by the creator's
            // response.
            var response = new GetDetailedPerformanceResponse { ComponentDetails = new List<ComponentJudgeDetail>(), DeductionDetails = new DeductionDetails(), ElementDetails = new List<ElementJudgeDetail>() };
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {

                    var competitorResult = session.Get<MelbeVex.Infrastructure.DomainModel.Performance.CompetitorResult>(RunSegmentCache.GetCurrentCompetitorResultId());
                    if (competitorResult != null)
                    {
                        response = CompleteDetailedPerformanceCreator.GetDetailedPerformanceResponse(competitorResult);
                    }

                    transaction.Rollback();
                }
            }

            return response;
        }

        // REQUEST: GetRunSegmentState

        public GetRunSegmentStateResponse GetRunSegmentState(GetRunSegmentStateRequest request)
        {
            // Answers from the cache alone, with no session: LastState is mapped to the status
            // next to the cached segment and competitor result ids.
            return new GetRunSegmentStateResponse { Status = Mapper.Map<RunSegmentStatus>(RunSegmentCache.LastState), SegmentId = RunSegmentCache.GetSegmentId(), CompetitorId = RunSegmentCache.GetCurrentCompetitorResultId() };
        }

        /// <summary>
        /// Builds the start list for the requested segment through the live message creator and
        /// wraps its list in StartListChanges; ChangeSegmentState reuses it for its reply.
        /// </summary>
        public GetRunSegmentStartListResponse GetStartList(GetRunSegmentStartListRequest request)
        {
            var startListMessageCreator = LiveMessageFactory.CreateStartList(request.SegmentId);
            var startList = new StartListChanges
            {
                StartList = startListMessageCreator.CreateStartList().StartList
            };

            return new GetRunSegmentStartListResponse { StartList = startList };
        }

        /// <summary>
        /// Resends the whole segment to the expert and scoring sides first, then the data of one
        /// competitor result.
        /// </summary>
        public Response ResendAllProgramDataToExpert(Request request)
        {
            var competitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
            var segmentId = RunSegmentCache.GetSegmentId();

            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);

                    if (segment == null)
                    {
                        LoggingWrapper.Error("Segment not found.");
                        // A missing segment is logged and thrown as SegmentNotFoundException,
                        // before any resend event is published.
                        throw new SegmentNotFoundException();
                    }
                    
                    EventAggregator.GetEvent<ExpertResendSegmentEvent>().Publish(segment);
                    EventAggregator.GetEvent<ScoringResendSegmentEvent>().Publish(segment.Id);

                    // If the cached competitor result is not found, the segment's first remaining
                    // competitor result is used instead; if that is also null, only the segment
                    // events go out.
                    var resultCompetitor = session.Get<CompetitorResult>(competitorResultId) ?? segment.GetFirstRemainingCompetitorResult();
                    if (resultCompetitor != null)
                    {
                        // The skater event is sent only when the cached id is positive; with id 0
                        // the fallback result still gets its element, GOE, component and deduction
                        // resends, but no skater event. With a positive id that is not found, the
                        // skater event carries the fallback's start number.
                        if (competitorResultId > 0)
                        {
                            EventAggregator.GetEvent<ExpertResendSkaterEvent>().Publish(resultCompetitor.StartNumber);
                        }
                        ResendElementData(resultCompetitor);
                        ResendGoeValues(resultCompetitor);
                        ResendComponentData(resultCompetitor);
                        ResendDeductionData(resultCompetitor);
                    }
                    transaction.Rollback();
                }
            }

            return new Response();
        }

        /// <summary>
        /// Each of these four helpers publishes one expert resend event carrying the competitor
        /// result.
        /// </summary>
        private void ResendElementData(CompetitorResult result)
        {
            EventAggregator.GetEvent<ExpertResendElementEvent>().Publish(result);
        }

        private void ResendGoeValues(CompetitorResult result)
        {
            EventAggregator.GetEvent<ExpertResendGoeEvent>().Publish(result);
        }

        private void ResendComponentData(CompetitorResult result)
        {
            EventAggregator.GetEvent<ExpertResendSkatingComponentEvent>().Publish(result);
        }

        private void ResendDeductionData(CompetitorResult result)
        {
            EventAggregator.GetEvent<ExpertResendDeductionEvent>().Publish(result);
        }

        public Response ResetCacheScores(Request request)
        {
            // Only switches score caching off through SetCacheScores(false); no session or event
            // is involved.
            CalculationCache.SetCacheScores(false);
            return new Response();
        }

        /// <summary>
        /// Checks that the requested segment exists, then fires ChangeSegment with the loaded
        /// segment; a missing segment is logged and thrown as SegmentNotFoundException.
        /// </summary>
        public Response SelectSegment(SelectSegmentRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(request.SegmentId);

                    if (segment == null)
                    {
                        LoggingWrapper.Error("Segment not found.");
                        throw new SegmentNotFoundException();
                    }

                    StateMachine.Fire(Actions.ChangeSegment, new StateMachineEventArgs(segment));

                    transaction.Rollback();
                }
            }

            return new Response();
        }

        public Response SelectStartListItem(SelectStartListItemRequest selectStartListItemRequest)
        {
            // Works without a session; WarmupGroup, IceResurfacing and Competitor are the only
            // accepted types, so CurrentSkater, None, Program and CompetitionSegment throw
            // ArgumentOutOfRangeException here.
            switch (selectStartListItemRequest.SelectionType)
            {
                case StartListSelectionTypes.WarmupGroup:
                    StateMachine.Fire(Actions.SelectSkater, new StateMachineEventArgs(TimeEntry.Types.Warmup, selectStartListItemRequest.OrderId));
                    break;
                case StartListSelectionTypes.IceResurfacing:
                    StateMachine.Fire(Actions.SelectSkater, new StateMachineEventArgs(TimeEntry.Types.IceResurfacing, selectStartListItemRequest.OrderId));
                    break;
                case StartListSelectionTypes.Competitor:
                    // The competitor is passed as a new CompetitorResult with only its Id set, not
                    // loaded from the database, together with the order id and the Competitor time
                    // entry type.
                    StateMachine.Fire(Actions.SelectSkater, new StateMachineEventArgs(new CompetitorResult { Id = selectStartListItemRequest.CompetitorId }, selectStartListItemRequest.OrderId) { TimeEntryType = TimeEntry.Types.Competitor });
                    break;
                default:
                    LoggingWrapper.Error("Start list item type not found.");
                    throw new ArgumentOutOfRangeException();
            }

            return new Response();
        }

        /// <summary>
        /// Builds one global judge message; JudgeIndices stays empty unless the type is Unlock, and
        /// the event is published even when no competitor result is found.
        /// </summary>
        public JudgeExpertGlobalMessageResponse SendJudgeExpertGlobalMessage(JudgeExpertGlobalMessageRequest request)
        {
            var judgeExpertGlobalMessageInfo = new JudgeExpertGlobalMessageInfo
            {
                MessageType = request.Type,
                CategoryType = request.CategoryType,
                SegmentType = request.SegmentType,
                JudgeIndices = new List<int>()
            };

            var competitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();

            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitorResult = session.Get<CompetitorResult>(competitorResultId);

                    if (competitorResult == null)
                    {
                        var segment = session.Get<Segment>(RunSegmentCache.GetSegmentId());
                        // When the cached competitor result is not found, the next competitor
                        // result of the cached segment is used so judge locks can still be
                        // checked.
                        competitorResult = GetNextCompetitorResult(segment);
                    }

                    if (competitorResult != null)
                    {
                        var segment = competitorResult.ParentSegment;

                        // The rule is asked only for its judge count and then handed back to the
                        // factory for disposal.
                        var segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
                        // The loop runs from 0 up to NumberOfJudges inclusive: with 9 judges the
                        // bound is 10 and indices 0 to 9 are checked.
                        var maximumJudgeIndex = segmentRule.NumberOfJudges + 1;
                        SegmentRuleFactory.Dispose(segmentRule);

                        if (request.Type == JudgeExpertMessageType.Unlock)
                        {
                            for (var i = 0; i < maximumJudgeIndex; i++)
                            {
                                var judgeIsLocked = segment.IsJudgeLocked(i, competitorResult.StartNumber);
                                // A judge that has already confirmed in the cache, or is locked
                                // for this start number, gets no unlock message.
                                if (RunSegmentCache.HasJudgeConfirmed(i) || judgeIsLocked)
                                {
                                    continue;
                                }

                                judgeExpertGlobalMessageInfo.JudgeIndices.Add(i);
                            }
                        }
                    }

                    transaction.Rollback();
                }
            }

            EventAggregator.GetEvent<JudgeExpertGlobalMessageEvent>().Publish(judgeExpertGlobalMessageInfo);

            return new JudgeExpertGlobalMessageResponse();
        }

        public JudgeExpertMessageResponse SendJudgeExpertMessage(JudgeExpertMessageRequest request)
        {
            // The lock change runs first, in its own session and with its own commit, before the
            // message event is published and before this method opens its session.
            LockJudgeForMajorityDeduction(request);

            EventAggregator.GetEvent<JudgeExpertMessageEvent>().Publish(new JudgeExpertMessageInfo
            {
                JudgeIndex = request.JudgeIndex,
                MessageType = request.Type
            });

            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitorResult = session.Get<CompetitorResult>(RunSegmentCache.GetCurrentCompetitorResultId());

                    if (competitorResult == null)
                    {
                        var segment = session.Get<Segment>(RunSegmentCache.GetSegmentId());
                        competitorResult = GetNextCompetitorResult(segment);

                        // When neither a cached nor a next competitor result exists, the changes
                        // are still published, with competitor result id 0.
                        PublishChanges(competitorResult != null ? competitorResult.Id : 0, segment.Id);
                    }
                    else
                    {
                        var segmentId = RunSegmentCache.GetSegmentId();
                        PublishChanges(competitorResult.Id, segmentId);
                    }

                    transaction.Rollback();
                }
            }

            return new JudgeExpertMessageResponse();
        }

        /// <summary>
        /// A finder is created for the segment, asked for the Next competitor result, and disposed
        /// through the factory before the result is returned.
        /// </summary>
        private CompetitorResult GetNextCompetitorResult(Segment segment)
        {
            var competitorResultFinder = CompetitorResultFinderFactory.Create(segment);

            var resultCompetitor = competitorResultFinder.GetCompetitorResult(SegmentCompetitorResult.Next);
            
            CompetitorResultFinderFactory.Dispose(competitorResultFinder);
            
            return resultCompetitor;
        }

        private void LockJudgeForMajorityDeduction(JudgeExpertMessageRequest request)
        {
            // Only the judge's Lock and Unlock change a judge's lock; every other type returns
            // without opening a session.
            if (request.Type != JudgeExpertMessageType.Lock && request.Type != JudgeExpertMessageType.Unlock )
            {
                return;
            }
            
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var resultCompetitor = session.Get<CompetitorResult>(RunSegmentCache.GetCurrentCompetitorResultId());
                    
                    if (resultCompetitor == null)
                    {
                        var segment = session.Get<Segment>(RunSegmentCache.GetSegmentId());
                        resultCompetitor = GetNextCompetitorResult(segment);
                    }
                    // The judge is null when no competitor result was found or the segment has no
                    // judge at that index; then the transaction is rolled back and nothing is
                    // published.
                    var judge = resultCompetitor?.ParentSegment.GetJudge(request.JudgeIndex);

                    if (judge == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    // A Lock locks the judge from the current start number onward; an Unlock clears
                    // the lock with 0.
                    judge.LockJudgeFromStartNumber = request.Type == JudgeExpertMessageType.Lock ? resultCompetitor.StartNumber : 0;

                    // The competitor result is saved and the transaction committed before
                    // publishing, so listeners are only told after the commit.
                    session.Save(resultCompetitor);

                    transaction.Commit();
                    
                    PublishChanges(resultCompetitor.Id, resultCompetitor.ParentSegment.Id);
                }
            }
        }

        /// <summary>
        /// Publishes two ResultChanged events with the same ids, SegmentChanged first and
        /// JudgesInput second.
        /// </summary>
        private void PublishChanges(int competitorResultId, int segmentId)
        {
            var resultInformation = new ResultInformation
            {
                Result = ResultType.SegmentChanged,
                CompetitorResultId = competitorResultId,
                SegmentId = segmentId
            };
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);

            var judgeInformation = new ResultInformation
            {
                Result = ResultType.JudgesInput,
                CompetitorResultId = competitorResultId,
                SegmentId = segmentId
            };
            EventAggregator.GetEvent<ResultChanged>().Publish(judgeInformation);
        }

        // REQUEST: SetBonus

        public Response SetBonusRunSegment(SetBonusRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var result = session.Get<CompetitorResult>(RunSegmentCache.GetCurrentCompetitorResultId());
                    if (result != null)
                    {
                        result.ExecutedProgram.Bonus = request.Bonus;
                        result.ExecutedProgram.VarietyBonus = request.VarietyBonus;

                        session.SaveOrUpdate(result);

                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                    }
                }
            }

            return new Response();
        }

        // REQUEST: SetIrmRunSegment

        public Response SetIrmRunSegment(SetDsqFlagRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var result = session.Get<CompetitorResult>(request.CompetitorResultId);
                    if (result != null)
                    {
                        var segment = result.ParentSegment;

                        result.Status = Mapper.Map<PerformanceStatus>(request.Status);
                        session.SaveOrUpdate(result);

                        // Runs before the commit and in the same session, so the updates to the
                        // following segments are committed together with this result.
                        SetIrmNextPatternDanceSegments(segment, result.Entry.Id, result.Status, session);

                        transaction.Commit();

                        EventAggregator.GetEvent<ResultChanged>().Publish(new ResultInformation { CompetitorResultId = result.Id, SegmentId = segment.Id, Result = ResultType.StatusChanged });

                        var eventArgs = new StateMachineEventArgs(result, request.OrderId);

                        StateMachine.Fire(Actions.SetStatus, eventArgs);
                    }
                    else
                    {
                        transaction.Rollback();
                    }
                }
            }

            return new Response();
        }

        /// <summary>
        /// Walks forward through consecutive pattern dance segments of the category. With pattern
        /// dance 1, pattern dance 2, then a free dance, a status set on pattern dance 1 is copied
        /// to pattern dance 2 and the walk stops at the free dance.
        /// </summary>
        private static void SetIrmNextPatternDanceSegments(Segment segment, int entryId, PerformanceStatus performanceStatus, ISession session)
        {
            if (!segment.IsPatternDanceSegment())
            {
                return;
            }

            var nextSegment = segment.ParentCategory.GetNextSegment(segment);
            if (nextSegment == null)
            {
                return;
            }

            if (!nextSegment.IsPatternDanceSegment())
            {
                return;
            }

            // Results are matched by entry id, so the same entry gets the status; a segment with
            // no result for that entry is skipped, but the walk still goes on to the next segment.
            var nextResult = nextSegment.CompetitorResults.FirstOrDefault(result => result.Entry.Id == entryId);
            if (nextResult != null)
            {
                nextResult.Status = performanceStatus;
                session.SaveOrUpdate(nextResult);
            }

            SetIrmNextPatternDanceSegments(nextSegment, entryId, performanceStatus, session);
        }

        // REQUEST: UpdateRunSegmentState

        public UpdateRunSegmentStateResponse UpdateRunSegmentState(UpdateRunSegmentStateRequest request)
        {
            // Only publishes StatusChanged for the request's segment and competitor ids; no
            // session, cache or state machine is touched.
            var resultInformation = new ResultInformation { Result = ResultType.StatusChanged, SegmentId = request.SegmentId, CompetitorResultId = request.CompetitorId };
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);

            return new UpdateRunSegmentStateResponse();
        }
    }
}
