/*
 * Runs one competition segment on an Appccelerate state machine, from an empty ice surface through
 * warm-up groups, resurfacing, presentation, performance, judging and shown scores. Start
 * registers the transitions, guards and actions, then initializes the machine in IceIsEmpty and
 * starts it. Each fired action runs private handlers that open an NHibernate session, read or
 * update the segment and competitor result, and publish Prism events for other parts of the
 * program. RunSegmentCache is the state the handlers share: segment ID, 1-based selected
 * start-list order, current competitor result ID, points to beat and a skip flag. Four fields here
 * carry further state from one transition to the next, and the begin and completion hooks switch
 * score caching and report each new state.
 */
using System;
using System.Linq;
using Appccelerate.StateMachine;
using Appccelerate.StateMachine.Machine.Events;
using AutoMapper;
using Castle.Core;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Clock;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Clock;
using MelbeVex.Infrastructure.Event.Expert;
using MelbeVex.Infrastructure.Event.Led;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Event.Scoring;
using MelbeVex.Infrastructure.Event.Segments;
using MelbeVex.Infrastructure.Workflow;
using NHibernate.Linq;
using Prism.Events;
using ServiceContracts.Publisher;
using ServiceContracts.RunPerformance;
using MelbeVex.Infrastructure.DomainModel.Competition;
using CompetitorResult = MelbeVex.Infrastructure.DomainModel.Performance.CompetitorResult;
using ExecutedProgram = MelbeVex.Infrastructure.DomainModel.Performance.ExecutedProgram;
using PerformanceStatus = MelbeVex.Infrastructure.DomainModel.Performance.PerformanceStatus;
using ResultStatus = MelbeVex.Infrastructure.DomainModel.Competition.ResultStatus;
using ScheduleStatusDto = ServiceContracts.Events.Segments.ScheduleStatusDto;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using TimeEntry = MelbeVex.Infrastructure.DomainModel.TimeSchedule.TimeEntry;

namespace MelbeVex.RunSegment.Clock
{
    /// <summary>
    /// Implements IStartable, so a container that supports it can call Start and Stop. None of the
    /// transitions defined in this class exist until Start has run.
    /// </summary>
    public class StateMachine : IStartable, IStateMachine
    {
        private readonly ILive fz;
        /// <summary>
        /// Set by a Competitor selection in ChangeScheduleOrderId and cleared by a selection of any
        /// other type after the resend check, so its value carries from one call to the next.
        /// Example: a Competitor selection followed by a Warmup selection resends the first
        /// remaining competitor once, and then the flag is false.
        /// </summary>
        private bool _canSendChangeOrderId;
        /// <summary>
        /// Last action seen by TransitionBegin, not counting the clock-only actions. A SelectSkater
        /// that comes right after NextSkater reads it to keep score caching on.
        /// </summary>
        private Actions _lastActions;
        /// <summary>
        /// Holds the state a SelectSkater left, and is written only on the warm-up and ice-machine
        /// selection paths. ChangeScheduleOrderId reads it after its session closes, and sets it
        /// back to IceIsEmpty once it has fired StartWarmupGroup.
        /// </summary>
        private States _lastState;
        /// <summary>
        /// True while a warm-up group started from JudgesAreScoring is on the ice. It blocks
        /// SelectSkater in WarmupGroupOnIce and makes the warm-up and resurfacing notices add one
        /// to their group numbers. The StartWarmupGroup, NextSkater, ShowScores and
        /// StopWarmupDuringJudging transitions from WarmupGroupOnIce clear it.
        /// </summary>
        private bool _warmupGroupOnIceDuringJudging;

        public StateMachine(ILive liveHub) => fz = liveHub;

        /// <summary>
        /// The dependencies are settable properties, not constructor parameters. Start dereferences
        /// Machine and Logger, and the transition actions use the others without null checks, so
        /// all of them have to be assigned before Start runs.
        /// </summary>
        public ICalculationCache CalculationCache { get; set; }

        public IClockManager ClockManager { get; set; }

        public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        public ILoggingWrapper Logger { get; set; }

        /// <summary>
        /// All transitions built in this class are added to this instance, with States as state IDs
        /// and Actions as event IDs.
        /// </summary>
        public Appccelerate.StateMachine.IStateMachine<States, Actions> Machine { get; set; }

        /// <summary>
        /// Used by SendScheduleStatusChanged and TransitionCompleted for the enum conversions to
        /// the outgoing contract types.
        /// </summary>
        public IMapper Mapper { get; set; }

        /// <summary>
        /// Calculators are created for a single calculation and handed back through Dispose right
        /// after it.
        /// </summary>
        public IPointsToBeatCalcFactory PointsToBeatFactory { get; set; }

        /// <summary>
        /// Read and written by nearly every handler. Values stored here outlive a single transition
        /// and are how one handler's result reaches the next.
        /// </summary>
        public IRunSegmentCache RunSegmentCache { get; set; }

        /// <summary>
        /// The three time-entry searches each build their own schedule with a calculator from here
        /// and return it at once.
        /// </summary>
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        /// <summary>
        /// Handlers that touch the database open their own session and transaction from here. The
        /// read-only ones end with Rollback.
        /// </summary>
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Transitions are registered in the order written. When one state has several transitions
        /// for the same event, the library takes the first one whose guard holds, and if no guard
        /// holds the event is not taken and the state stays the same.
        /// </summary>
        public void Start()
        {
            // When in state do something
            SetStatusStateMachine();


            // Morning Name Setup
            Machine.In(States.IceIsEmpty)
                .On(Actions.StartWarmupGroup).Goto(States.WarmupGroupOnIce)
                .Execute<StateMachineEventArgs>(args =>
                {
                    // The group number is looked up inside SendWarmupGroupInformation from the
                    // next Active competitor entry at or after the selected order. The event
                    // arguments are not used for it.
                    SendWarmupGroupInformation(Segment.ScheduleStatus.MixedSkater);
                })
                .Execute<StateMachineEventArgs>(args => SetScheduleStatus(args, TimeEntry.Types.Warmup));

            // A selection is refused while a warm-up group is on the ice during judging.
            Machine.In(States.WarmupGroupOnIce)
                .On(Actions.SelectSkater).If(() => !_warmupGroupOnIceDuringJudging).Goto(States.SetupTechPanel)
                .Execute(() =>
                {
                    // Read in ChangeScheduleOrderId to decide whether the countdown continues.
                    _lastState = States.WarmupGroupOnIce;
                })
                .Execute<StateMachineEventArgs>(ChangeScheduleOrderId);

            // Morning Name Ice Resurfacing Setup
            Machine.In(States.IceIsEmpty)
                .On(Actions.StartIceResurfacing).Goto(States.IceMachineOnIce)
                .Execute<StateMachineEventArgs>(args =>
                {
                    // Judges and expert devices get a JudgeOff message before the resurfacing
                    // notice and the status change that follow on this transition.
                    JudgeOff();
                })
                .Execute<StateMachineEventArgs>(args =>
                {
                    // The resurfacing notice reads the entry at the selected order through
                    // FindCurrentTimeEntry. When that order is an ice or warm-up entry, that
                    // entry's own numbers are sent.
                    SendIceResurfacingInformation(Segment.ScheduleStatus.MixedSkater);
                })
                .Execute<StateMachineEventArgs>(args => SetScheduleStatus(args, TimeEntry.Types.IceResurfacing));

            // Selecting from the ice-machine state moves to SetupTechPanel with no guard, unlike
            // the warm-up state.
            Machine.In(States.IceMachineOnIce)
                .On(Actions.SelectSkater).Goto(States.SetupTechPanel)
                .Execute(() =>
                {
                    // Recorded before ChangeScheduleOrderId runs, because that method decides from
                    // _lastState whether to fire StartWarmupGroup after the selection.
                    _lastState = States.IceMachineOnIce;
                })
                .Execute<StateMachineEventArgs>(ChangeScheduleOrderId);

            // Repeated selections in SetupTechPanel stay there and leave _lastState alone. A value
            // recorded by the first selection is still seen until ChangeScheduleOrderId resets it,
            // which it does only for ice or warm-up selections.
            Machine.In(States.SetupTechPanel)
                .On(Actions.SelectSkater).Goto(States.SetupTechPanel)
                .Execute<StateMachineEventArgs>(ChangeScheduleOrderId);

            // A new warm-up group can start straight from the ice-machine state. Only the notice
            // is sent on this path; SetScheduleStatus is not called, so the segment status stays
            // as it is.
            Machine.In(States.IceMachineOnIce)
                .On(Actions.StartWarmupGroup).Goto(States.WarmupGroupOnIce)
                .Execute<StateMachineEventArgs>(args =>
                {
                    SendWarmupGroupInformation(Segment.ScheduleStatus.MixedSkater);
                });

            // Morning Name
            Machine.In(States.IceIsEmpty)
                .On(Actions.SelectSkater).Goto(States.IceIsEmpty)
                .Execute<StateMachineEventArgs>(ChangeScheduleOrderId);

            Machine.In(States.WarmupGroupOnIce)
                .On(Actions.StartWarmupGroup).Goto(States.WarmupGroupOnIce)
                .Execute(() =>
                {
                    // Clearing the judging flag before the notice below means it carries the
                    // entry's own group number, without the added one.
                    _warmupGroupOnIceDuringJudging = false;
                })
                .Execute<StateMachineEventArgs>(args =>
                {
                    SendWarmupGroupInformation(Segment.ScheduleStatus.MixedSkater);
                });

            // When skater is presented
            Machine.In(States.IceIsEmpty)
                .On(Actions.PresentSkater).If<StateMachineEventArgs>(Guard).Goto(States.SkaterIsPresenting)
                .Execute<StateMachineEventArgs>(PresentSkater);

            // Stopping during the presentation moves to SkaterInPosition with no action, so
            // nothing is stored or published on this step.
            Machine.In(States.SkaterIsPresenting)
                .On(Actions.SkaterStopped).Goto(States.SkaterInPosition);

            // Presenting again, here or from SkaterInPosition, reruns PresentSkater for the passed
            // competitor. Guard rejects arguments without a CompetitorResult, and the machine then
            // stays where it is.
            Machine.In(States.SkaterIsPresenting)
                .On(Actions.PresentSkater).If<StateMachineEventArgs>(Guard).Goto(States.SkaterIsPresenting)
                .Execute<StateMachineEventArgs>(PresentSkater);

            Machine.In(States.SkaterInPosition)
                .On(Actions.PresentSkater).If<StateMachineEventArgs>(Guard).Goto(States.SkaterIsPresenting)
                .Execute<StateMachineEventArgs>(PresentSkater);

            // A performance can start only from SkaterInPosition or from SkaterPerforming itself,
            // so a presented skater first has to reach position through SkaterStopped.
            Machine.In(States.SkaterInPosition)
                .On(Actions.StartPerformance).Goto(States.SkaterPerforming)
                .Execute<StateMachineEventArgs>(SkaterStartsPerformance);

            // Presenting another skater mid-performance first publishes AbortPerformance for the
            // IDs in the cache, then presents the new competitor. The start time already stored
            // for the earlier performance is not touched.
            Machine.In(States.SkaterPerforming)
                .On(Actions.PresentSkater).If<StateMachineEventArgs>(Guard).Goto(States.SkaterIsPresenting)
                .Execute(AbortPerformance)
                .Execute<StateMachineEventArgs>(PresentSkater);

            // A stop during the performance goes back to SkaterInPosition and publishes the abort,
            // so StartPerformance can be fired again from there.
            Machine.In(States.SkaterPerforming)
                .On(Actions.SkaterStopped).Goto(States.SkaterInPosition)
                .Execute(AbortPerformance);

            // Restarting while already performing stamps a new start time through
            // SkaterStartsPerformance, replacing the earlier one.
            Machine.In(States.SkaterPerforming)
                .On(Actions.StartPerformance).Goto(States.SkaterPerforming)
                .Execute<StateMachineEventArgs>(SkaterStartsPerformance);

            // Ending the performance stamps SkaterFinished, turns the LED off and moves to
            // scoring. When the arguments carry no CompetitorResult, FinishPerformance logs and
            // publishes nothing, but the state still changes.
            Machine.In(States.SkaterPerforming)
                .On(Actions.StopPerformance).Goto(States.JudgesAreScoring)
                .Execute<StateMachineEventArgs>(FinishPerformance);

            // Passing true stores ScoringDone and sends HasScored as true. The SetStatus paths
            // call FinishSkater without it.
            Machine.In(States.JudgesAreScoring)
                .On(Actions.ShowScores).Goto(States.ShowingScores)
                .Execute<StateMachineEventArgs>(args => FinishSkater(args, true));

            // With a warm-up group clock running the machine goes back to the countdown instead of
            // idle.
            Machine.In(States.ShowingScores)
                .On(Actions.NextSkater).If(() => ClockManager.ClockType != ClockType.WarmupGroup).Goto(States.IceIsEmpty)
                .Execute(SelectSkaterWhoIsNextComparedToLastFinished);

            // The two NextSkater transitions from ShowingScores have opposite guards on the clock
            // type, so one of them is taken. Both then select the following entry in the schedule.
            Machine.In(States.ShowingScores)
                .On(Actions.NextSkater).If(() => ClockManager.ClockType == ClockType.WarmupGroup).Goto(States.WarmupGroupOnIce)
                .Execute(SelectSkaterWhoIsNextComparedToLastFinished);

            // Leaving the ice machine for idle queues a Stop, sends a Finished resurfacing notice
            // and then selects the next entry, in the order registered.
            Machine.In(States.IceMachineOnIce)
                .On(Actions.NextSkater).Goto(States.IceIsEmpty)
                .Execute(() =>
                {
                    // Fired from inside a transition, so it is queued and handled after this
                    // transition completes.
                    Machine.Fire(Actions.Stop);
                })
                .Execute<StateMachineEventArgs>(args =>
                {
                    // Built from the order that is still selected, before
                    // SelectSkaterWhoIsNextComparedToLastFinished moves it on, so the Finished
                    // notice names the resurfacing that just ended.
                    SendIceResurfacingInformation(Segment.ScheduleStatus.Finished);
                })
                .Execute(SelectSkaterWhoIsNextComparedToLastFinished);

            Machine.In(States.WarmupGroupOnIce)
                .On(Actions.NextSkater).Goto(States.IceIsEmpty)
                .Execute(() =>
                {
                    // Cleared before the Finished notice below, so that notice carries the entry's
                    // own group number.
                    _warmupGroupOnIceDuringJudging = false;
                })
                .Execute(() =>
                {
                    Machine.Fire(Actions.Stop);
                })
                .Execute<StateMachineEventArgs>(args =>
                {
                    // Sent before the next selection changes the stored order, so the Finished
                    // notice names the group that just ended.
                    SendWarmupGroupInformation(Segment.ScheduleStatus.Finished);
                })
                .Execute(SelectSkaterWhoIsNextComparedToLastFinished);

            // Leaving SetupTechPanel without starting anything queues a Stop and moves on to the
            // next entry.
            Machine.In(States.SetupTechPanel)
                .On(Actions.NextSkater).Goto(States.IceIsEmpty)
                .Execute(() =>
                {
                    // Unlike the ice and warm-up exits, no Finished notice is sent from
                    // SetupTechPanel.
                    Machine.Fire(Actions.Stop);
                })
                .Execute(SelectSkaterWhoIsNextComparedToLastFinished);

            // When skaters are not presented
            Machine.In(States.IceIsEmpty)
                .On(Actions.ChangeSegment).Goto(States.IceIsEmpty)
                .Execute<StateMachineEventArgs>(ChangeSegment);

            // Resetting stops clocks first, then clears the stored performance, then reselects
            // without starting a clock.
            Machine.In(States.IceIsEmpty)
                .On(Actions.ResetPerformance).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute<StateMachineEventArgs>(ResetRunningPerformance)
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock));

            // Reset from scoring lands in IceIsEmpty through the same three steps as the reset in
            // idle. ResetRunningPerformance logs and returns early when no CompetitorResult is
            // passed, while the two Fire actions around it still run.
            Machine.In(States.JudgesAreScoring)
                .On(Actions.ResetPerformance).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute<StateMachineEventArgs>(ResetRunningPerformance)
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock));

            Machine.In(States.ShowingScores)
                .On(Actions.ResetPerformance).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute<StateMachineEventArgs>(ResetRunningPerformance)
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock));

            // Showing scores again while they are shown stores the scoring flag again and
            // republishes CompleteScore for the passed competitor.
            Machine.In(States.ShowingScores)
                .On(Actions.ShowScores).Goto(States.ShowingScores)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute<StateMachineEventArgs>(args => FinishSkater(args, true));

            // Scores can also be shown from IceIsEmpty and from SkaterIsPresenting, where no
            // performance has been run.
            Machine.In(States.IceIsEmpty)
                .On(Actions.ShowScores).Goto(States.ShowingScores)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute<StateMachineEventArgs>(args => FinishSkater(args, true));

            Machine.In(States.SkaterIsPresenting)
                .On(Actions.ShowScores).Goto(States.ShowingScores)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute<StateMachineEventArgs>(args => FinishSkater(args, true));

            // A warm-up group may start while the judges are still marking; the flag makes
            // displays show the next group number.
            Machine.In(States.JudgesAreScoring)
                .On(Actions.StartWarmupDuringJudging).Goto(States.WarmupGroupOnIce)
                .Execute(() => _warmupGroupOnIceDuringJudging = true)
                .Execute(() => RunSegmentCache.SkipNextWarmupGroup = false)
                .Execute<StateMachineEventArgs>(args => SendWarmupGroupInformation(Segment.ScheduleStatus.MixedSkater))
                .Execute<StateMachineEventArgs>(args => SetScheduleStatus(args, TimeEntry.Types.Warmup));

            // Showing scores while a warm-up group is on the ice clears both warm-up flags before
            // FinishSkater. Later notices then use the entries' own group numbers, and no skip is
            // pending.
            Machine.In(States.WarmupGroupOnIce)
                .On(Actions.ShowScores).Goto(States.ShowingScores)
                .Execute(() =>
                {
                    _warmupGroupOnIceDuringJudging = false;
                    RunSegmentCache.SkipNextWarmupGroup = false;
                })
                .Execute<StateMachineEventArgs>(args => FinishSkater(args, true));

            // Stopping the warm-up group early returns to judging and sets a skip, so the next
            // selection from idle closes the group at once.
            Machine.In(States.WarmupGroupOnIce)
                .On(Actions.StopWarmupDuringJudging).Goto(States.JudgesAreScoring)
                .Execute<StateMachineEventArgs>(args => SendWarmupGroupInformation(Segment.ScheduleStatus.Finished))
                .Execute<StateMachineEventArgs>(FinishPerformance)
                .Execute(() =>
                {
                    // The judging flag is cleared only after the Finished notice and
                    // FinishPerformance above, so that notice still adds one to the group number.
                    // FinishPerformance here publishes StopPerformance for the competitor the
                    // cache holds.
                    _warmupGroupOnIceDuringJudging = false;
                    RunSegmentCache.SkipNextWarmupGroup = true;
                });


            // Forced-idle transitions are added after all others and before Initialize, as the
            // library needs all states defined before start.
            InterruptStateMachine();

            // log
            Machine.TransitionCompleted += TransitionCompleted;
            // TransitionBegin switches score caching before a transition's actions run.
            // TransitionCompleted logs and reports the state reached.
            Machine.TransitionBegin += TransitionBegin;

            // The exception handler is attached after Initialize and before Start, so errors in
            // the first transitions are logged.
            Machine.Initialize(States.IceIsEmpty);
            Machine.TransitionExceptionThrown += MachineOnTransitionExceptionThrown;
            Machine.Start();

            Logger.Info("State Machine Start");
        }

        /// <summary>
        /// Stops the machine, so fired events are not executed until it is started again.
        /// </summary>
        public void Stop()
        {
            Machine.Stop();
            Logger.Info("State Machine Stopped");
        }

        /// <summary>
        /// Passes a new, empty StateMachineEventArgs, so the ForceToIdle actions depend only on the
        /// cache, not on a passed competitor.
        /// </summary>
        public void Interrupt()
        {
            // Handled in every state and always ends in IceIsEmpty.
            Machine.Fire(Actions.ForceToIdle, new StateMachineEventArgs());
        }

        /// <summary>
        /// Reports the IDs held in the cache, not the event arguments, so the abort names whichever
        /// competitor and segment are selected at that moment.
        /// </summary>
        private void AbortPerformance()
        {
            ResultInformation resultInformation = GetResultInformation(ResultType.AbortPerformance);
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
        }

        /// <summary>
        /// Stores the selected competitor and start-list order, tells listeners what changed, and
        /// for ice or warm-up group entries moves the machine on. A missing segment stops the
        /// method after the cache has already been updated.
        /// </summary>
        private void ChangeScheduleOrderId(StateMachineEventArgs eventArgs)
        {
            // Zero marks that no competitor is selected, as on ice or warm-up group entries.
            RunSegmentCache.SetCurrentCompetitorResultId(eventArgs.CompetitorResult?.Id ?? 0);
            Logger.Info($"Set start list order ID: {eventArgs.OrderId}");
            // The time-entry searches below read this stored order, so it has to be written before
            // they are called.
            RunSegmentCache.SetSelectedStartListOrderId(eventArgs.OrderId);
            
            int resurfacing;
            int warmupGroup;

            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    // The segment is loaded from the ID in the cache, not from the event
                    // arguments.
                    var segment = scope.Get<Segment>(RunSegmentCache.GetSegmentId());
                    if (segment is null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment is null in Change Order Id");
                        return;
                    }

                    // Ice selections look up the entry at the selected order; others look up the
                    // first competitor entry not yet performed at or after it.
                    var timeEntry = eventArgs.TimeEntryType == TimeEntry.Types.IceResurfacing
                        ? FindCurrentTimeEntry(segment)
                        : FindCompetitorTimeEntry(segment);

                    // Both stay 0 when no time entry is found, and the published message then
                    // carries 0 for each.
                    resurfacing = 0;
                    warmupGroup = 0;
                    
                    if (timeEntry != null)
                    {
                        resurfacing = timeEntry.IceResurfacing;
                        warmupGroup = timeEntry.WarmupGroup;
                    }
                    
                    // Null and Warmup types change nothing here. IceResurfacing writes the
                    // resurfacing number back into the arguments, and a type outside these four
                    // cases throws before any event is published, leaving the transaction
                    // uncommitted.
                    switch (eventArgs.TimeEntryType)
                    {
                        case null:
                        case TimeEntry.Types.Warmup:
                            break;
                        case TimeEntry.Types.IceResurfacing:
                            eventArgs.NumberIceResurfacing = resurfacing;
                            break;
                        case TimeEntry.Types.Competitor:
                            _canSendChangeOrderId = true;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // When Publish is set, listeners receive the competitor ID stored at the top
                    // of this method together with the group and resurfacing numbers found above.
                    if (eventArgs.Publish)
                    {
                        var resultInformation = new ResultInformation
                        {
                            Result = ResultType.CurrentSkaterChanged,
                            CompetitorResultId = RunSegmentCache.GetCurrentCompetitorResultId(),
                            SegmentId = segment.Id,
                            WarmupGroup = warmupGroup,
                            IceResurfacing = resurfacing,
                            Type = eventArgs.TimeEntryType
                        };
                        EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
                    }

                    // Set by an Entry selection; judges and expert devices then receive the skater
                    // and all recorded marks again.
                    if (_canSendChangeOrderId)
                    {
                        // The defaults are the time entry's own skater and start number, or 0 and
                        // null when no entry was found. Example: a Competitor selection with no
                        // entry found publishes SelectSkaterEvent with SkaterId 0 and resends no
                        // marks.
                        var numberToPick = timeEntry?.StartNumber ?? 0;
                        var competitorResult = timeEntry?.CompetitorResult;
                        // For ice or warm-up group selections the first remaining competitor is
                        // resent instead of the time entry's skater.
                        if (eventArgs.TimeEntryType != TimeEntry.Types.Competitor)
                        {
                            competitorResult = segment.GetFirstRemainingCompetitorResult();
                            // Start number 0 is published when no competitor remains.
                            numberToPick = competitorResult?.StartNumber ?? 0;
                        }

                        // The start number is sent as SkaterId, with IsInitDevice set on this
                        // resend.
                        EventAggregator.GetEvent<SelectSkaterEvent>().Publish(new SkaterEventDto
                        {
                            SkaterId = numberToPick,
                            IsInitDevice = true
                        });
                        EventAggregator.GetEvent<ExpertResendSkaterEvent>().Publish(numberToPick);
                        
                        // Elements, GOE, skating components and deductions are resent only when
                        // there is a competitor to read them from.
                        if (competitorResult != null)
                        {
                            EventAggregator.GetEvent<ExpertResendElementEvent>().Publish(competitorResult);
                            EventAggregator.GetEvent<ExpertResendGoeEvent>().Publish(competitorResult);
                            EventAggregator.GetEvent<ExpertResendSkatingComponentEvent>().Publish(competitorResult);
                            EventAggregator.GetEvent<ExpertResendDeductionEvent>().Publish(competitorResult);
                        }
                    }
                    // An Entry selection leaves the resend flag set for the following selections;
                    // any other type clears it after use.
                    if (eventArgs.TimeEntryType != TimeEntry.Types.Competitor)
                    {
                        _canSendChangeOrderId = false;
                    }
                    
                    // The session is only read here, so nothing is written back.
                    transaction.Rollback();
                }
            }

            // send to panels after state change
            if (eventArgs.TimeEntryType != TimeEntry.Types.IceResurfacing && eventArgs.TimeEntryType != TimeEntry.Types.Warmup)
            {
                // Competitor and null types end here, after the session has been closed.
                return;
            }

            // Selections from any other state stop here, unless a skipped warm-up group still has
            // to be closed.
            if (_lastState != States.WarmupGroupOnIce && _lastState != States.IceMachineOnIce && !RunSegmentCache.SkipNextWarmupGroup)
            {
                return;
            }
            
            // Reached only after a selection made from MorningCountDown or SetupResurfacing, or
            // when a warm-up group was stopped during judging; it re-enters the countdown so
            // warm-up information goes out after the state change.
            Machine.Fire(Actions.StartWarmupGroup, eventArgs);
            // Resetting to IdleTechPanel keeps a later ordinary selection from firing NextSkater
            // again.
            _lastState = States.IceIsEmpty;
            if (RunSegmentCache.SkipNextWarmupGroup)
            {
                RunSegmentCache.SkipNextWarmupGroup = false;
                // Fired only after the pending transaction has been rolled back and the flag
                // cleared, so the nested transition cannot re-enter this skip branch.
                Machine.Fire(Actions.NextSkater);          // transition can lead to another state
            }
        }

        /// <summary>
        /// Switches the cache to the passed segment, keeps the current competitor only if it
        /// belongs to that segment, clears points to beat and announces the change. Example: with
        /// current ID 42 among the segment's results, 42 is kept and sent in the message. If 42 is
        /// absent, ID and order are both reset to 0 and the message carries no competitor ID.
        /// </summary>
        private void ChangeSegment(StateMachineEventArgs eventArgs)
        {
            // The null-conditional read catches both a null arguments object and a null segment.
            Segment segment = eventArgs?.Segment;
            if (segment is null)
            {
                Logger.Error("Segment argument is null in Change Segment");
                return;
            }

            var resultInformation = new ResultInformation
            {
                Result = ResultType.SegmentChanged,
                SegmentId = segment.Id
            };

            // reset skater
            RunSegmentCache.SetSegmentId(segment.Id);
            int currentCompetitorId = RunSegmentCache.GetCurrentCompetitorResultId();
            // An empty result list also resets the selection, because All is true for an empty
            // sequence.
            if (segment.CompetitorResults.All(result => result.Id != currentCompetitorId))
            {
                RunSegmentCache.SetCurrentCompetitorResultId(0);
                RunSegmentCache.SetSelectedStartListOrderId(0);
            }
            else
            {
                resultInformation.CompetitorResultId = currentCompetitorId;
            }

            // The stored points to beat are cleared here; PresentSkater and FinishSkater set them
            // again later.
            RunSegmentCache.ClearPointToBeat();

            // SelectSegmentEvent carries the whole segment, and ResultChanged follows with only
            // the IDs.
            EventAggregator.GetEvent<SelectSegmentEvent>().Publish(segment);
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
        }

        /// <summary>
        /// Returns the first unperformed competitor entry at or after the selected order, or null
        /// when the order is past the end of the schedule.
        /// </summary>
        private TimeEntry FindCompetitorTimeEntry(Segment segment)
        {
            // A null segment gives null without building a schedule.
            if (segment == null)
            {
                return null;
            }

            // The schedule is built anew from the segment on each call, and the calculator is
            // handed back to the factory at once; only the Times list is used.
            var calc = SegmentScheduleCalcFactory.Create();
            var schedule = calc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(calc);

            // A working copy of the stored order. The loop moves it on locally and does not write
            // it back to the cache.
            int orderId = RunSegmentCache.GetSelectedStartListOrderId();
            TimeEntry timeEntry = null;

            // Order IDs are 1-based: order 1 reads Times[0]. Starting at 0 makes ElementAt throw;
            // the catch logs it and moves to order 1.
            while (orderId <= schedule.Times.Count)
            {
                try
                {
                    timeEntry = schedule.Times.ElementAt(orderId - 1);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception,"Time entry not found.");
                    orderId++;
                    continue;
                }

                if (timeEntry.Type != TimeEntry.Types.Competitor)
                {
                    orderId++;
                    continue;
                }

                // Competitors are matched to the entry by start number. An entry without a
                // matching result has no Active status, so it is stepped over like a performed
                // one.
                CompetitorResult result = segment.CompetitorResults.FirstOrDefault(result => result.StartNumber == timeEntry.StartNumber);
                // Stops at the first Entry whose competitor has not performed; if none is found
                // the last entry read is returned, which may be a performed one or a non-Entry
                // item.
                if (result?.Status == PerformanceStatus.Active)
                {
                    break;
                }
                orderId++;
            }

            // Example: orders 1 to 3 hold a warm-up entry, a competitor not Active and an Active
            // competitor. From order 1 the loop reads Times[0], Times[1] and Times[2] and returns
            // the third. A stored order already past Count reads nothing and returns null.
            return timeEntry;
        }

        /// <summary>
        /// Returns the entry at the selected order when it is ice, a warm-up group, or an
        /// unperformed skater; performed skaters are stepped over until another kind of entry is
        /// reached.
        /// </summary>
        private TimeEntry FindCurrentTimeEntry(Segment segment)
        {
            if (segment == null)
            {
                return null;
            }

            // Same schedule construction as in FindCompetitorTimeEntry.
            var calc = SegmentScheduleCalcFactory.Create();
            var schedule = calc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(calc);

            // The selected order is 1-based; zero or less means nothing is selected.
            int orderId = RunSegmentCache.GetSelectedStartListOrderId();
            if (orderId <= 0)
            {
                // No current time entry
                return null;
            }

            TimeEntry timeEntry;
            do
            {
                // No bound check: if every entry to the end is a performed skater, ElementAt
                // throws.
                timeEntry = schedule.Times.ElementAt(orderId - 1);
                // Any non-competitor entry ends the search at once, so an ice or warm-up entry at
                // the selected order is returned unchanged.
                if (timeEntry.Type != TimeEntry.Types.Competitor)
                {
                    break;
                }

                CompetitorResult result = segment.CompetitorResults.FirstOrDefault(result => result.StartNumber == timeEntry.StartNumber);
                if (result?.Status == PerformanceStatus.Active)
                {
                    break;
                }

                // Example: order 4 holds a performed skater and order 5 a warm-up entry. Times[3]
                // is stepped over and Times[4], the warm-up entry, is returned.
                orderId++;
            }
            while (timeEntry.Type == TimeEntry.Types.Competitor);

            return timeEntry;
        }

        /// <summary>
        /// Unlike the two searches above, the stored 1-based order is used directly as a 0-based
        /// index, so the search begins one entry after the selected one. Example: selected order 3
        /// reads Times[3], which is order 4.
        /// </summary>
        private TimeEntry FindNextTimeEntryComparedToLastFinished(Segment segment, out int orderId)
        {
            // orderId is 0 for a null segment; otherwise it ends as the 0-based index of the
            // returned entry, which the caller turns back into an order.
            if (segment == null)
            {
                orderId = 0;
                return null;
            }
            
            var calc = SegmentScheduleCalcFactory.Create();
            var schedule = calc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(calc);

            orderId = RunSegmentCache.GetSelectedStartListOrderId();
            TimeEntry timeEntry;
            do
            {
                // Throws when the selected entry was the last one in the schedule; the caller
                // checks IsFinished first.
                timeEntry = schedule.Times.ElementAt(orderId);
                if (timeEntry.Type != TimeEntry.Types.Competitor)
                {
                    break;
                }

                CompetitorResult result = segment.CompetitorResults.FirstOrDefault(result => result.StartNumber == timeEntry.StartNumber);
                if (result?.Status == PerformanceStatus.Active)
                {
                    break;
                }

                // Each performed or unmatched competitor moves the index on by one. The loop
                // condition is reached only for Competitor entries, so the loop ends through one
                // of the two breaks or an exception from ElementAt.
                orderId++;
            }
            while (timeEntry.Type == TimeEntry.Types.Competitor);

            return timeEntry;
        }

        /// <summary>
        /// Stamps SkaterFinished on the stored result and reports the stop. The result is reloaded
        /// by ID in a new session instead of using the passed object, and the message uses the
        /// cache's current IDs.
        /// </summary>
        private void FinishPerformance(StateMachineEventArgs args)
        {
            Logger.Info("Finish Performance");
            if (args?.CompetitorResult == null)
            {
                Logger.Error("CompetitorResult is null in Finish Performance");
                return;
            }

            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    var result = scope.Get<CompetitorResult>(args.CompetitorResult.Id);
                    if (result != null)
                    {
                        // A missing executed program is logged, yet the result is still saved and
                        // committed and the events below still go out.
                        if (result.ExecutedProgram is null)
                        {
                            Logger.Error("ExecutedProgram is null in Finish Performance");
                        }
                        else
                        {
                            result.ExecutedProgram.SkaterFinished = DateTime.Now;
                        }
                        
                        scope.SaveOrUpdate(result);
                        transaction.Commit();
                    }
                    else
                    {
                        // A result not found in the database rolls back, but the LED and
                        // StopPerformance events below are still published.
                        transaction.Rollback();
                    }
                }
            }

            EventAggregator.GetEvent<LedLightChanged>().Publish(false);
            // inform other parties that competitor is done
            ResultInformation resultInformation = GetResultInformation(ResultType.StopPerformance);
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
        }

        /// <summary>
        /// Saves the scoring-done flag, closes the segment when every skater is done, and tells
        /// listeners the skater finished. setScoringDone is true only on the Scored paths.
        /// </summary>
        private void FinishSkater(StateMachineEventArgs eventArgs, bool setScoringDone = false)
        {
            // Carries the finished decision out of the session, so the status notice can be sent
            // after commit.
            bool scheduleStatusChanged = false;

            // Assigned inside the session before commit. Both early returns leave the method
            // before these are read.
            int competitorResultId, segmentId;
            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    if (eventArgs?.CompetitorResult is null)
                    {
                        transaction.Rollback();
                        Logger.Error("CompetitorResult argument is null in Finish Skater");
                        return;
                    }

                    // Merge attaches the passed result to this session; the caller's object is
                    // updated separately below so both copies agree.
                    CompetitorResult competitorResult = scope.Merge(eventArgs.CompetitorResult);
                    // Merge returns the session's own copy; the changes below are made on it and
                    // saved with it.
                    if (competitorResult is null)
                    {
                        transaction.Rollback();
                        Logger.Error("CompetitorResult is null in Finish Skater");
                        return;
                    }

                    // The segment is taken from the merged result, so the status changes below are
                    // saved through this session.
                    Segment segment = competitorResult.ParentSegment;
                    segmentId = segment.Id;
                    competitorResultId = competitorResult.Id;

                    // Mark as scored
                    if (setScoringDone)
                    {
                        // No null check: a result without an executed program throws here.
                        eventArgs.CompetitorResult.ExecutedProgram.ScoringDone = true;
                        competitorResult.ExecutedProgram.ScoringDone = true;
                    }

                    // Written back to the caller's arguments on every path that gets here, and
                    // true only when setScoringDone is.
                    eventArgs.HasScored = setScoringDone;

                    // A finished segment is marked both in storage and on the caller's segment,
                    // which is used for the notification after commit.
                    if (segment.IsFinished())
                    {
                        segment.SegmentStatus = Segment.ScheduleStatus.Finished;
                        segment.ResultStatus = ResultStatus.Announced;
                        eventArgs.Segment.SegmentStatus = Segment.ScheduleStatus.Finished;
                        eventArgs.Segment.ResultStatus = ResultStatus.Announced;
                        scope.SaveOrUpdate(segment);
                        scheduleStatusChanged = true;
                    }

                    // The finder is created for this segment and handed back right after the
                    // lookup.
                    var finder = CompetitorResultFinderFactory.Create(segment);
                    // Points to beat for the presented skater are recalculated now that this
                    // result counts.
                    var nextSkater = finder.GetCompetitorResult(SegmentCompetitorResult.Current);
                    CompetitorResultFinderFactory.Dispose(finder);
                    
                    // When no current competitor is found, the stored next points to beat keep
                    // their earlier value.
                    if (nextSkater != null)
                    {
                        var calculator = PointsToBeatFactory.Create(segment.ParentCategory, segment);
                        var pointsToBeat = calculator.CalculatePointsToBeatFor(
                            segment,
                            nextSkater.Entry.Competitor.GetParticipatingCompetitor(segment, nextSkater.Competitor));

                        RunSegmentCache.SetPointsToBeatNext(pointsToBeat);
                        PointsToBeatFactory.Dispose(calculator);
                    }

                    scope.SaveOrUpdate(competitorResult);
                    transaction.Commit();
                    Logger.Info("Set Scoring Done");
                }
            }

            // The LED and both messages go out only after commit. CompleteScore is also sent on
            // the SetStatus paths, with HasScored false there.
            EventAggregator.GetEvent<LedLightChanged>().Publish(false);
            // inform other parties that competitor is done
            var resultInformation = new ResultInformation
            {
                Result = ResultType.CompleteScore,
                CompetitorResultId = competitorResultId,
                SegmentId = segmentId,
                HasScored = eventArgs.HasScored
            };
            EventAggregator.GetEvent<ResultFinished>().Publish(resultInformation);
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);

            if (scheduleStatusChanged)
            {
                // Sent after commit so listeners reading the database see the finished status.
                SendScheduleStatusChanged(eventArgs.Segment);
            }
        }

        /// <summary>
        /// Builds a message from the cache's current competitor and segment IDs. AbortPerformance,
        /// FinishPerformance, PresentSkater, ResetRunningPerformance and SkaterStartsPerformance
        /// all report through it, so each describes whatever the cache holds when it runs.
        /// </summary>
        private ResultInformation GetResultInformation(ResultType resultType)
        {
            return new ResultInformation
            {
                Result = resultType,
                CompetitorResultId = RunSegmentCache.GetCurrentCompetitorResultId(),
                SegmentId = RunSegmentCache.GetSegmentId()
            };
        }

        /// <summary>
        /// Static guard on each PresentSkater transition: the transition is taken only when the
        /// arguments carry a CompetitorResult. Example: firing PresentSkater in IceIsEmpty with
        /// arguments that have no result leaves the machine in IceIsEmpty, and PresentSkater does
        /// not run.
        /// </summary>
        private static bool Guard(StateMachineEventArgs arg)
        {
            return arg.CompetitorResult is not null;
        }

        /// <summary>
        /// Adds a ForceToIdle transition for each of the nine states used in this class. Every one
        /// ends in IceIsEmpty with the same three actions, in this order: fire Stop, fire
        /// SelectSkaterWithoutClock, then publish AbortPerformance for the cache's IDs.
        /// </summary>
        private void InterruptStateMachine()
        {
            Machine.In(States.IceIsEmpty)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);

            Machine.In(States.WarmupGroupOnIce)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);

            Machine.In(States.SkaterInPosition)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);

            Machine.In(States.JudgesAreScoring)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);

            Machine.In(States.ShowingScores)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);

            Machine.In(States.SkaterIsPresenting)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);

            Machine.In(States.SkaterPerforming)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);

            Machine.In(States.SetupTechPanel)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);

            Machine.In(States.IceMachineOnIce)
                .On(Actions.ForceToIdle).Goto(States.IceIsEmpty)
                .Execute(() => Machine.Fire(Actions.Stop))
                .Execute(() => Machine.Fire(Actions.SelectSkaterWithoutClock))
                .Execute(AbortPerformance);
        }

        /// <summary>
        /// Guard on each SetStatus transition: the arguments must name the competitor the cache
        /// holds as current. Example: cache ID 17 and arguments with result ID 17 pass; ID 18 fails
        /// and the state stays.
        /// </summary>
        private bool IsCurrentSkater(StateMachineEventArgs arg)
        {
            int competitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
            // Zero means no current competitor, so no result can match.
            return competitorResultId > 0 && arg.CompetitorResult.Id == competitorResultId;
        }

        /// <summary>
        /// Called only when ice resurfacing starts from IceIsEmpty.
        /// </summary>
        private void JudgeOff()
        {
            EventAggregator.GetEvent<JudgeExpertGlobalMessageEvent>()
                .Publish(new JudgeExpertGlobalMessageInfo
                {
                    MessageType = ServiceContracts.ExpertLegacy.JudgeExpertMessageType.JudgeOff
                });
        }

        /// <summary>
        /// Attached in Start. Logs the exception with the state and event it came from, and does
        /// not rethrow it.
        /// </summary>
        private void MachineOnTransitionExceptionThrown(
            object sender,
            TransitionExceptionEventArgs<States, Actions> transitionExceptionEventArgs)
        {
            Logger.Error(
                transitionExceptionEventArgs.Exception,
                $"Could not move from {transitionExceptionEventArgs.StateId} with action {transitionExceptionEventArgs.EventId}");
        }

        /// <summary>
        /// Stamps the on-ice time, stores points to beat for the presented skater and, when needed,
        /// moves the segment to MixedSkater, all in one transaction. The events after the session
        /// use the cache's current IDs rather than the passed competitor.
        /// </summary>
        private void PresentSkater(StateMachineEventArgs eventArgs)
        {
            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    // Each missing input rolls back and returns before anything is published, so
                    // no presentation events go out.
                    if (eventArgs?.Segment == null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment argument is null in Present Skater");
                        return;
                    }

                    // Segment and result are both merged into this session. Changes on the merged
                    // copies are what get committed; the caller's objects are not updated.
                    var segment = scope.Merge(eventArgs.Segment);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment is null in Present Skater");
                        return;
                    }

                    if (eventArgs.CompetitorResult == null)
                    {
                        transaction.Rollback();
                        Logger.Error("CompetitorResult is null in Present Skater");
                        return;
                    }

                    var competitorResult = scope.Merge(eventArgs.CompetitorResult);
                    // No null check on ExecutedProgram here, unlike FinishPerformance.
                    competitorResult.ExecutedProgram.SkaterOnIce = DateTime.Now;

                    var calculator = PointsToBeatFactory.Create(segment.ParentCategory, segment);
                    var pointsToBeat = calculator.CalculatePointsToBeatFor(
                        segment,
                        competitorResult.Entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor));
                    RunSegmentCache.SetPointsToBeatCurrent(pointsToBeat);
                    // Next is set to the same value; FinishSkater replaces it once the marks are
                    // in.
                    RunSegmentCache.SetPointsToBeatNext(pointsToBeat);
                    PointsToBeatFactory.Dispose(calculator);

                    // Only the first presentation in a segment changes status, stamps the start
                    // time and notifies; later ones just commit the on-ice time.
                    if (segment.SegmentStatus == Segment.ScheduleStatus.MixedSkater)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        // Any other status, including MixedSkaterChanged or Official set by
                        // SetScheduleStatus, is switched back to MixedSkater here. Setting it
                        // before SetActualDateTime is what allows that method to stamp the start
                        // time.
                        segment.SegmentStatus = Segment.ScheduleStatus.MixedSkater;
                        SetActualDateTime(segment);
                        scope.SaveOrUpdate(segment);
                        transaction.Commit();

                        // The status notice goes out after the commit.
                        SendScheduleStatusChanged(segment);
                    }
                }
            }

            // Half-time is reset to false on each presentation that gets past the checks.
            ResultInformation resultInformation = GetResultInformation(ResultType.ShowName);
            EventAggregator.GetEvent<HalfTimeEvent>().Publish(false);
            EventAggregator.GetEvent<SkaterPresented>().Publish(resultInformation);
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
        }

        /// <summary>
        /// Puts the competitor back to not performed, removes all times, units, marks and
        /// deductions, then makes judges and scoring panels reload.
        /// </summary>
        private void ResetRunningPerformance(StateMachineEventArgs eventArgs)
        {
            // Read before the session, so the resend at the end uses the caller's object, while
            // the fields are cleared on the merged copy.
            var competitorResult = eventArgs?.CompetitorResult;
            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    // A missing competitor rolls back and returns before the events, so nothing is
                    // resent.
                    if (competitorResult == null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment argument is null in Reset Running Performance");
                        return;
                    }

                    var current = scope.Merge(competitorResult);
                    if (current == null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment is null in Reset Running Performance");
                        return;
                    }

                    // The executed program is cleared field by field; the program object itself
                    // and the result are kept.
                    current.ExecutedProgram.StartTime = null;
                    current.ExecutedProgram.WarmupTime = TimeSpan.Zero;
                    current.ExecutedProgram.SkaterFinished = null;
                    current.ExecutedProgram.SkaterOnIce = null;
                    current.ExecutedProgram.ScoringDone = false;

                    current.ExecutedProgram.Duration = TimeSpan.Zero;
                    current.ExecutedProgram.Units.Clear();
                    current.ExecutedProgram.Bonus = 0;
                    current.ExecutedProgram.VarietyBonus = 0;

                    current.ExecutedProgram.Judgements.Clear();
                    current.ExecutedProgram.Deductions.Clear();

                    current.CompetitorResultRankLegacy = null;
                    // Status goes back to Active, which the time-entry searches treat as a skater
                    // who still has to perform.
                    current.Status = PerformanceStatus.Active;
                    scope.SaveOrUpdate(current);
                    transaction.Commit();
                }
            }

            // CompleteScore is used as the message type for a reset too, with the cache's IDs.
            ResultInformation resultInformation = GetResultInformation(ResultType.CompleteScore);
            EventAggregator.GetEvent<HalfTimeEvent>().Publish(false);
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);

            // resend judges and scoring
            EventAggregator.GetEvent<ExpertResendSkaterEvent>().Publish(competitorResult.StartNumber);
            // The segment ID comes from the caller's object's ParentSegment, not from the cache.
            EventAggregator.GetEvent<ScoringResendSegmentEvent>()
                .Publish(competitorResult.ParentSegment.Id);
        }

        /// <summary>
        /// Moves to the schedule entry after the last selected one and selects it through the
        /// machine, so the normal SelectSkater transitions and their side effects apply.
        /// </summary>
        private void SelectSkaterWhoIsNextComparedToLastFinished()
        {
            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    Segment segment = scope.Get<Segment>(RunSegmentCache.GetSegmentId());
                    if (segment == null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment is null in Select Next Skater");
                        return;
                    }

                    // A finished segment is marked here, the current competitor is cleared, and no
                    // further selection is fired.
                    if (segment.IsFinished())
                    {
                        segment.SegmentStatus = Segment.ScheduleStatus.Finished;
                        RunSegmentCache.SetCurrentCompetitorResultId(0);
                        var resultInformation = new ResultInformation
                        {
                            Result = ResultType.Official,
                            SegmentId = segment.Id
                        };
                        EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
                        // The commit writes the Finished status on the segment loaded in this
                        // session.
                        transaction.Commit();
                        return;
                    }

                    // Receives the 0-based index of the chosen entry from
                    // FindNextTimeEntryComparedToLastFinished.
                    var nextOrderId = 0;
                    var timeEntry = FindNextTimeEntryComparedToLastFinished(segment, out nextOrderId);
                    if (timeEntry is null)
                    {
                        // No skater found
                        return;
                    }
                    // Converts the 0-based index back to a 1-based order ID.
                    RunSegmentCache.SetSelectedStartListOrderId(nextOrderId + 1);

                    StateMachineEventArgs eventArgs;
                    switch (timeEntry.Type)
                    {
                        case TimeEntry.Types.Competitor:
                            var currentResult = segment.CompetitorResults
                                .FirstOrDefault(result => result.StartNumber == timeEntry.StartNumber);
                            // A competitor entry with no matching result stores 0 as the current
                            // ID and passes a null result on.
                            RunSegmentCache.SetCurrentCompetitorResultId(currentResult?.Id ?? 0);
                            // The order passed on is the same 1-based value just stored in the
                            // cache.
                            eventArgs = new StateMachineEventArgs(currentResult, nextOrderId+1, true);
                            break;
                        case TimeEntry.Types.IceResurfacing:
                        case TimeEntry.Types.Warmup:
                            RunSegmentCache.SetCurrentCompetitorResultId(0);
                            // For ice and warm-up entries the warm-up group number is copied into
                            // NumberIceResurfacing. ChangeScheduleOrderId overwrites it with the
                            // resurfacing number when the arguments' TimeEntryType is
                            // IceResurfacing.
                            eventArgs = new StateMachineEventArgs(timeEntry.Type, segment, nextOrderId+1)
                                { NumberIceResurfacing = timeEntry.WarmupGroup };
                            break;
                        default:
                            // Any other entry type throws while the session is still open, and no
                            // selection is fired.
                            throw new ArgumentOutOfRangeException();
                    }
                    
                    Machine.Fire(Actions.SelectSkater, eventArgs);
                    // The selection is fired before rollback so the handlers run while this
                    // session is still open; only the status changes of a finished segment are
                    // committed.
                    transaction.Rollback();   // NHIBERNATE: properties are in sync with database
                    // Half-time is reset after the selection and the rollback.
                    EventAggregator.GetEvent<HalfTimeEvent>().Publish(false);
                }
            }
        }

        /// <summary>
        /// Builds the resurfacing notice from the entry at the selected order and publishes it only
        /// when such an entry is found.
        /// </summary>
        private void SendIceResurfacingInformation(Segment.ScheduleStatus scheduleStatus)
        {
            var iceResurfacingInformation = new IceResurfacingInformation
            {
                ScheduleStatus = scheduleStatus
            };
            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    var segment = scope.Get<Segment>(RunSegmentCache.GetSegmentId());
                    if (segment == null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment argument is null in Ice Resurfacing Information");
                        return;
                    }

                    iceResurfacingInformation.SegmentId = segment.Id;
                    var timeEntry = FindCurrentTimeEntry(segment);
                    if (timeEntry != null)
                    {
                        iceResurfacingInformation.IceResurfacing = timeEntry.IceResurfacing;
                        iceResurfacingInformation.WarmupGroup = timeEntry.WarmupGroup;
                        // While a warm-up group skates during judging, displays show the next
                        // group and resurfacing. Example: entry group 2 is shown as 3.
                        if (_warmupGroupOnIceDuringJudging)
                        {
                            iceResurfacingInformation.IceResurfacing++;
                            iceResurfacingInformation.WarmupGroup++;
                        }
                        EventAggregator.GetEvent<IceResurfacingChanged>().Publish(iceResurfacingInformation);
                    }

                    // Only reads were made, so the transaction is rolled back whether or not a
                    // notice was sent.
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Publishes the change inside the program, then sends a response built from the segment.
        /// Only MixedSkater and Finished have their own DTO values; MixedSkaterChanged, Official
        /// and any other status go out as None.
        /// </summary>
        private void SendScheduleStatusChanged(Segment segment)
        {
            var segmentInformation = new SegmentInformation
            {
                SegmentChange = SegmentChangeType.ScheduleStatusChanged,
                SegmentId = segment.Id
            };
            EventAggregator.GetEvent<SegmentInformationChanged>().Publish(segmentInformation);

            // ResultStatus is converted with AutoMapper, so a mapping from the segment's
            // ResultStatus to ResultStatusDto has to be configured or Map throws.
            var response = new ScheduleStatusResponse
            {
                SegmentId = segment.Id,
                ResultStatus = Mapper.Map<ServiceContracts.Events.Segments.ResultStatusDto>(segment.ResultStatus)
            };
            switch (segment.SegmentStatus)
            {
                case Segment.ScheduleStatus.MixedSkater:
                    response.Status = ScheduleStatusDto.MixedSkater;
                    break;
                case Segment.ScheduleStatus.Finished:
                    response.Status = ScheduleStatusDto.Finished;
                    break;
                default:
                    response.Status = ScheduleStatusDto.None;
                    break;
            }
            
            fz.ScheduleStatus(response);
        }

        /// <summary>
        /// Unlike the resurfacing notice, the group number comes from FindCompetitorTimeEntry, the
        /// next Active competitor at or after the selected order. Example: an Active skater in
        /// group 2 gives 2, or 3 while a group is on the ice during judging.
        /// </summary>
        private void SendWarmupGroupInformation(Segment.ScheduleStatus scheduleStatus)
        {
            var warmupGroupInformation = new WarmupGroupInformation
            {
                ScheduleStatus = scheduleStatus
            };
            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    var segment = scope.Get<Segment>(RunSegmentCache.GetSegmentId());
                    if (segment == null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment argument is null in Warmup Group Information");
                        return;
                    }

                    warmupGroupInformation.SegmentId = segment.Id;
                    var timeEntry = FindCompetitorTimeEntry(segment);
                    if (timeEntry != null)
                    {
                        warmupGroupInformation.WarmupGroup = timeEntry.WarmupGroup;
                        // Same rule as the resurfacing notice: one is added while a group skates
                        // during judging.
                        if (_warmupGroupOnIceDuringJudging)
                        {
                            warmupGroupInformation.WarmupGroup++;
                        }
                        EventAggregator.GetEvent<WarmupGroupChanged>().Publish(warmupGroupInformation);
                    }

                    // Only reads were made, so the transaction is rolled back whether or not a
                    // notice was sent.
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Stamps the start time once, only while skaters are on; a time already set is kept.
        /// </summary>
        private static void SetActualDateTime(Segment segment)
        {
            if (segment.SegmentStatus != Segment.ScheduleStatus.MixedSkater)
            {
                return;
            }

            segment.ActualStartTime ??= DateTime.Now;
        }

        /// <summary>
        /// Tags the arguments with the entry type, then moves the segment status on one step and
        /// announces it. Example: MixedSkater becomes MixedSkaterChanged; a second call finds
        /// MixedSkaterChanged and stops; any other status, such as Finished, becomes Official.
        /// </summary>
        private void SetScheduleStatus(StateMachineEventArgs args, TimeEntry.Types timeEntryType)
        {
            // Set before the segment is loaded, so the arguments carry the type even when the
            // segment is missing.
            args.TimeEntryType = timeEntryType;
            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    Segment segment = scope.Get<Segment>(RunSegmentCache.GetSegmentId());
                    if (segment == null)
                    {
                        transaction.Rollback();
                        Logger.Error("Segment is null in Set Schedule Status");
                        return;
                    }

                    // MixedSkaterChanged means a change was already recorded, so nothing is saved
                    // or sent again.
                    switch (segment.SegmentStatus)
                    {
                        case Segment.ScheduleStatus.MixedSkaterChanged:
                            return;
                        case Segment.ScheduleStatus.MixedSkater:
                            segment.SegmentStatus = Segment.ScheduleStatus.MixedSkaterChanged;
                            break;
                        default:
                            segment.SegmentStatus = Segment.ScheduleStatus.Official;
                            break;
                    }
                    
                    SetActualDateTime(segment);
                    scope.SaveOrUpdate(segment);
                    transaction.Commit();

                    // Sent after commit, with the status just saved.
                    SendScheduleStatusChanged(segment);
                }
            }
        }

        /// <summary>
        /// Registers the SetStatus transitions, each guarded by IsCurrentSkater. They call
        /// FinishSkater without setScoringDone, so ScoringDone is not set and HasScored goes out
        /// false. Most end in IceIsEmpty; with a warm-up group clock running, WarmupGroupOnIce and
        /// ShowingScores end in WarmupGroupOnIce and select the next entry. SetupTechPanel and
        /// IceMachineOnIce get no SetStatus transition here.
        /// </summary>
        private void SetStatusStateMachine()
        {
            // Judging left when there is a skater
            Machine.In(States.IceIsEmpty)
                .On(Actions.SetStatus).If<StateMachineEventArgs>(IsCurrentSkater).Goto(States.IceIsEmpty)
                .Execute<StateMachineEventArgs>(args => FinishSkater(args));

            Machine.In(States.SkaterIsPresenting)
                .On(Actions.SetStatus).If<StateMachineEventArgs>(IsCurrentSkater).Goto(States.IceIsEmpty)
                .Execute<StateMachineEventArgs>(args =>
                {
                    FinishSkater(args);
                    // Each path stops the clock that belongs to the state being left.
                    ClockManager.Stop(ClockType.Warmup);
                });

            Machine.In(States.SkaterInPosition)
                .On(Actions.SetStatus).If<StateMachineEventArgs>(IsCurrentSkater).Goto(States.IceIsEmpty)
                .Execute<StateMachineEventArgs>(args => FinishSkater(args));

            Machine.In(States.SkaterPerforming)
                .On(Actions.SetStatus).If<StateMachineEventArgs>(IsCurrentSkater).Goto(States.IceIsEmpty)
                .Execute<StateMachineEventArgs>(args =>
                {
                    FinishSkater(args);
                    ClockManager.Stop(ClockType.RunPerformance);
                });

            Machine.In(States.JudgesAreScoring)
                .On(Actions.SetStatus).If<StateMachineEventArgs>(IsCurrentSkater).Goto(States.IceIsEmpty)
                .Execute<StateMachineEventArgs>(args =>
                {
                    FinishSkater(args);
                    ClockManager.Stop(ClockType.Judgement);
                });

            // With a warm-up group running, the machine stays in the countdown and the next skater
            // is selected at once.
            Machine.In(States.WarmupGroupOnIce)
                .On(Actions.SetStatus).If<StateMachineEventArgs>(args => IsCurrentSkater(args) && ClockManager.ClockType == ClockType.WarmupGroup).Goto(States.WarmupGroupOnIce)
                .Execute<StateMachineEventArgs>(args =>
                {
                    FinishSkater(args);
                    ClockManager.Stop(ClockType.Judgement);
                    // The next entry is selected right after FinishSkater commits, starting from
                    // the order still stored in the cache.
                    SelectSkaterWhoIsNextComparedToLastFinished();
                });

            Machine.In(States.ShowingScores)
                .On(Actions.SetStatus).If<StateMachineEventArgs>(args => IsCurrentSkater(args) && ClockManager.ClockType != ClockType.WarmupGroup).Goto(States.IceIsEmpty)
                .Execute<StateMachineEventArgs>(args => FinishSkater(args));

            Machine.In(States.ShowingScores)
                .On(Actions.SetStatus).If<StateMachineEventArgs>(args => IsCurrentSkater(args) && ClockManager.ClockType == ClockType.WarmupGroup).Goto(States.WarmupGroupOnIce)
                .Execute<StateMachineEventArgs>(args =>
                {
                    FinishSkater(args);
                    // Unlike the WarmupGroupOnIce path, no clock is stopped here.
                    SelectSkaterWhoIsNextComparedToLastFinished();
                });
        }

        /// <summary>
        /// Stamps the start time on the stored result, then replaces the arguments'
        /// CompetitorResult with the loaded object, so the caller's arguments hold the saved object
        /// afterwards.
        /// </summary>
        private void SkaterStartsPerformance(StateMachineEventArgs args)
        {
            using (var scope = SessionManager.GetSession())
            {
                using (var transaction = scope.BeginTransaction())
                {
                    // args.CompetitorResult is read without a check, so the arguments have to
                    // carry a result.
                    var result = scope.Get<CompetitorResult>(args.CompetitorResult.Id);
                    if (result == null)
                    {
                        // A result missing from the database returns before the half-time reset
                        // and the events below.
                        transaction.Rollback();
                        Logger.Error("CompetitorResult is null in Start Skater Performance");
                        return;
                    }

                    result.ExecutedProgram.StartTime = DateTime.Now;
                    scope.SaveOrUpdate(result);
                    transaction.Commit();
                    args.CompetitorResult = result;
                }
            }

            // A new start begins in the first half, so IsSecondHalf and the half-time event are
            // reset together.
            RunSegmentCache.IsSecondHalf = false;
            ResultInformation resultInformation = GetResultInformation(ResultType.StartPerformance);
            EventAggregator.GetEvent<HalfTimeEvent>().Publish(false);
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
            EventAggregator.GetEvent<LedLightChanged>().Publish(false);
        }

        private void TransitionBegin(object sender, TransitionEventArgs<States, Actions> eventArgs)
        {
            Logger.TraceMessage(
                $"State begin from {eventArgs.StateId} with action {eventArgs.EventId}");

            // Score caching is on after presentation, scoring or a finished clock; a selection
            // directly after a finished clock keeps it on, and any other real action turns it off.
            // Clock-only actions leave it unchanged.
            switch (eventArgs.EventId)
            {
                // no real state changes
                case Actions.StartClocks:
                case Actions.Stop:
                case Actions.Pause:
                case Actions.SelectSkaterWithoutClock:
                case Actions.Reset:
                    break;
                // These three turn caching on and are remembered as the last action.
                case Actions.PresentSkater:
                case Actions.ShowScores:
                case Actions.NextSkater:
                    _lastActions = eventArgs.EventId;
                    CalculationCache.SetCacheScores(true);
                    break;
                // Example: ShowingScores takes NextSkater, which turns caching on, and its action
                // fires SelectSkater; that SelectSkater sees NextSkater as the last action and
                // leaves caching on. A later SelectSkater sees SelectSkater and turns it off.
                case Actions.SelectSkater:
                    if (_lastActions != Actions.NextSkater)
                    {
                        _lastActions = eventArgs.EventId;
                        CalculationCache.SetCacheScores(false);
                    }
                    else
                    {
                        _lastActions = eventArgs.EventId;
                    }

                    break;
                // Every other action, such as ResetPerformance, the warm-up actions, ForceToIdle
                // and SetStatus, turns caching off.
                default:
                    _lastActions = eventArgs.EventId;
                    CalculationCache.SetCacheScores(false);
                    break;
            }
        }

        /// <summary>
        /// Runs after each completed transition. The new state is stored in the cache and mapped
        /// with AutoMapper to RunSegmentStatus for the outgoing status.
        /// </summary>
        private void TransitionCompleted(object sender, TransitionCompletedEventArgs<States, Actions> eventArgs)
        {
            Logger.Info(
                $"State changed from {eventArgs.StateId} to {eventArgs.NewStateId} with action {eventArgs.EventId}");

            var response = new SegmentStatus
            {
                Status = Mapper.Map<RunSegmentStatus>(eventArgs.NewStateId)
            };

            // The cached state is updated before live displays are told.
            RunSegmentCache.LastState = eventArgs.NewStateId;
            fz.SegmentStatus(response);
        }

    }
}
