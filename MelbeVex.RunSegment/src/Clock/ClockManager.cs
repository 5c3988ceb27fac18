/*
 * Drives the on-ice clocks of a running segment from a state machine: state entries and Pause,
 * Continue, Stop, Reset and Adjust actions select one of five clock kinds and start, stop, pause
 * or reset it. A single shared TimeChange message holds the selected clock, the elapsed time and
 * the running and overtime flags. A 100 ms timer recomputes the elapsed time from a stored start
 * instant and publishes it to the live hub, and outside legacy mode as a ClockChanged event, once
 * per changed second. Warmup, performance and judgement clocks count up, while warmup-group and
 * ice-resurfacing clocks count down from schedule or rule durations and stop themselves near zero.
 * Stopping writes warmup or performance time back to the competitor result, and entering the
 * empty-ice state reloads segment data and restores stored times. Collaborators such as the live
 * hub and session manager are set through properties and are used without null checks, so they
 * must be assigned before the state machine fires.
 */
using Appccelerate.StateMachine;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Clock;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Event.Clock;
using MelbeVex.Infrastructure.Event.Led;
using MelbeVex.Infrastructure.Workflow;
using Prism.Events;
using ServiceContracts.Publisher;
using ServiceContracts.RunPerformance;
using ServiceContracts.Settings;
using ServiceContracts.TimeSchedule;
using System;
using System.Linq;
using System.Timers;

namespace MelbeVex.RunSegment.Clock
{
    public class ClockManager : IClockManager
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Fires every 100 ms while a clock runs; System.Timers.Timer raises Elapsed on a
        /// thread-pool thread, so SendLiveMessage works on the same _message fields as the
        /// state-machine callbacks.
        /// </summary>
        private readonly Timer _timer;
        /// <summary>
        /// The one live message that every publish of the current clock sends; its ElapsedTime
        /// means elapsed time for count-up clocks and remaining time for countdown clocks.
        /// </summary>
        private readonly TimeChange _message = new TimeChange();
        /// <summary>
        /// Arguments of the most recent state entry; GetClockType and ResetTime read its time-entry
        /// type from here, and it stays null until some state entry has run.
        /// </summary>
        private StateMachineEventArgs _lastStateMachineEventArgs;
        /// <summary>
        /// Group number of the current ice resurfacing, captured on entering the empty-ice state
        /// and used to pick the matching schedule entry.
        /// </summary>
        private int _numberIceResurfacing;
        private ISegmentRule _segmentRule;
        /// <summary>
        /// Null when the segment has no mapped schedule; the duration getters then fall back to
        /// _segmentRule.
        /// </summary>
        private SegmentScheduleDto _segmentScheduleDto;
        /// <summary>
        /// Passed to the cache to decide when a running performance has reached its second half.
        /// </summary>
        private TimeSpan _startSecondHalf;
        /// <summary>
        /// Reference instant for the live time: it lies in the past by the elapsed time for
        /// count-up clocks and in the future by the remaining time for countdown clocks; the
        /// default value means no clock has been started yet.
        /// </summary>
        private DateTime _startTime;
        /// <summary>
        /// Together with _timeStopped this encodes three states: stopped (only stopped set, the
        /// initial state), paused (only paused set) and running (neither set).
        /// </summary>
        private bool _timePaused;
        private bool _timeStopped = true;

        /// <summary>
        /// Only registers reactions on the state machine; nothing runs until the machine enters a
        /// state or fires an action. Each entry action records its arguments first, so later
        /// actions and ResetTime see the current time-entry type.
        /// </summary>
        public ClockManager(IStateMachine<States, Actions> stateMachine, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _timer = new Timer { Interval = 100 };
            // Every tick recomputes and possibly publishes the live time.
            _timer.Elapsed += (_, _) => { SendLiveMessage(); };
            // Entering the empty-ice state reloads segment data and restores stored clock values
            // rather than starting a clock.
            stateMachine.In(States.IceIsEmpty).ExecuteOnEntry<StateMachineEventArgs>(OnRunningEntered);
            stateMachine.In(States.SkaterIsPresenting).ExecuteOnEntry<StateMachineEventArgs>(args =>
                                                           {
                                                               _lastStateMachineEventArgs = args;

                                                               // Stopping with resetDuration persists a zero warmup
                                                               // time and skips the ClockChanged event. The stop
                                                               // must come before Reset, because ResetTime does
                                                               // nothing unless the clock is stopped; warmup then
                                                               // counts up from zero.
                                                               Stop(args, ClockType.Warmup, true);
                                                               Reset(ClockType.Warmup);
                                                               Start(ClockType.Warmup);
                                                           });
            stateMachine.In(States.SkaterInPosition).ExecuteOnEntry<StateMachineEventArgs>(args =>
                                                         {
                                                             _lastStateMachineEventArgs = args;

                                                             // Warmup is stopped but not reset here, so its
                                                             // elapsed time is persisted rather than zeroed.
                                                             ShowClock(true);
                                                             Stop(args, ClockType.Warmup);
                                                         });
            // Same stop, reset and start sequence as presenting, but for the performance clock, so
            // the stored program duration is zeroed before it counts up afresh.
            stateMachine.In(States.SkaterPerforming).ExecuteOnEntry<StateMachineEventArgs>(args =>
                                                             {
                                                                 _lastStateMachineEventArgs = args;

                                                                 Stop(args, ClockType.RunPerformance, true);
                                                                 Reset(ClockType.RunPerformance);
                                                                 Start(ClockType.RunPerformance);
                                                             });
            // Stopping the performance clock persists its duration, then the judgement clock
            // counts up from zero. Leaving the state stops judgement, and PersistTimeAfterStop
            // writes nothing for that clock.
            stateMachine.In(States.JudgesAreScoring).ExecuteOnEntry<StateMachineEventArgs>(args =>
                                                          {
                                                              _lastStateMachineEventArgs = args;

                                                              Stop(args, ClockType.RunPerformance);
                                                              Reset(ClockType.Judgement);
                                                              Start(ClockType.Judgement);
                                                          })
                        .ExecuteOnExit<StateMachineEventArgs>(args => { Stop(args, ClockType.Judgement); });
            // A clock that is already running, of any kind, is left alone. Otherwise a different
            // previously selected clock makes the countdown start from the configured warmup-group
            // duration, while an already selected warmup-group clock continues from its remaining
            // ElapsedTime.
            stateMachine.In(States.WarmupGroupOnIce).ExecuteOnEntry<StateMachineEventArgs>(args =>
                                                              {
                                                                  _lastStateMachineEventArgs = args;

                                                                  ShowClock(true);

                                                                  if (_message.IsClockRunning)
                                                                  {
                                                                      return;
                                                                  }

                                                                  Start(_message.SelectedClock is not ClockType.WarmupGroup ? GetWarmupGroupDuration() : _message.ElapsedTime, ClockType.WarmupGroup);
                                                              });
            // Same rule as the warmup-group entry, using the ice-resurfacing duration.
            stateMachine.In(States.IceMachineOnIce).ExecuteOnEntry<StateMachineEventArgs>(args =>
                                                            {
                                                                _lastStateMachineEventArgs = args;

                                                                ShowClock(true);

                                                                if (_message.IsClockRunning)
                                                                {
                                                                    return;
                                                                }

                                                                Start(_message.SelectedClock is not ClockType.IceResurfacing ? GetIceResurfacingDuration() : _message.ElapsedTime, ClockType.IceResurfacing);
                                                            });

            RegisterPausingAndResumingStates(stateMachine);
        }

        /// <summary>
        /// Reads and writes the selected clock on the shared message, so setting it changes what
        /// the next publish reports.
        /// </summary>
        public ClockType ClockType
        {
            get => _message.SelectedClock;
            set => _message.SelectedClock = value;
        }

        /// <summary>
        /// Elapsed time at the last timer publish; lets ticks publish only when the seconds
        /// component changes.
        /// </summary>
        public TimeSpan? LastLiveTime { get; private set; }
        public ILegacySetting LegacySetting { get; set; }
        public ILive LiveHub { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public AutoMapper.IMapper Mapper { get; set; }

        /// <summary>
        /// Mirrors the overtime flag on the shared message; recalculated by
        /// CorrectLiveClockSettings on each tick that publishes.
        /// </summary>
        public bool OverTime
        {
            get => _message.OverTime;
            set => _message.OverTime = value;
        }

        public IRunSegmentCache RunSegmentCache { get; set; }
        public ISegmentRuleFactory SegmentRuleFactory { get; set; }
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Returns the message's current value: elapsed time for count-up clocks, remaining time
        /// for countdown clocks, and zero right after a stop.
        /// </summary>
        public TimeSpan GetCurrentRunningDuration()
        {
            return _message.ElapsedTime;
        }

        /// <summary>
        /// Republishes the stored times of the current competitor result, each flagged
        /// RefreshAnnouncerOnly, without changing the clock state.
        /// </summary>
        public void ResendToAnnouncer()
        {
            TimeSpan warmupTime;
            TimeSpan programTime;
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitorResult = session.Get<CompetitorResult>(RunSegmentCache.GetCurrentCompetitorResultId());

                    if (competitorResult is null)
                    {
                        // With no current competitor result nothing is published at all.
                        return;
                    }

                    warmupTime = competitorResult.ExecutedProgram.WarmupTime;
                    programTime = competitorResult.ExecutedProgram.Duration;

                    // Only read here; the transaction is rolled back so nothing is written.
                    transaction.Rollback();
                }
            }

            // Judgement is always sent as zero, then the stored performance and warmup times, and
            // finally the live message.
            PublishTime(ClockType.Judgement, TimeSpan.Zero, true);
            PublishTime(ClockType.RunPerformance, programTime, true);
            PublishTime(ClockType.Warmup, warmupTime, true);
            PublishTime(true);
        }

        /// <summary>
        /// Pushes the current live message again with RefreshAnnouncerOnly false.
        /// </summary>
        public void ResendToClock()
        {
            PublishTime();
        }

        /// <summary>
        /// Stops without event arguments, so no ClockChanged event fires and nothing is persisted;
        /// the elapsed time is still zeroed.
        /// </summary>
        public void Stop(ClockType clockType)
        {
            Stop(null, clockType);
        }

        /// <summary>
        /// Selects the clock and, only while stopped or paused, replaces the elapsed time with the
        /// requested value, which the next Start or Resume turns into a start instant. While
        /// running, the requested value is not applied and the next tick recomputes the time from
        /// the unchanged start instant.
        /// </summary>
        private void Adjust(StateMachineEventArgs eventArgs, ClockType clockType)
        {
            ClockType = clockType;

            if (_timeStopped || _timePaused)
            {
                _message.ElapsedTime = eventArgs.AdjustedDuration;
                
            }

            PublishTime();
        }

        /// <summary>
        /// Recomputes overtime for the selected clock and raises the half-time signal; called only
        /// on ticks that are about to publish.
        /// </summary>
        private void CorrectLiveClockSettings()
        {
            switch (_message.SelectedClock)
            {
                case ClockType.RunPerformance:

                    var performanceDuration = GetPerformanceDuration();

                    // A missing performance duration means never overtime; e.g. a 2:40 limit with
                    // 2:41 elapsed sets OverTime.
                    OverTime = performanceDuration.HasValue && _message.ElapsedTime > performanceDuration.Value;

                    // The IsSecondHalf flag makes the half-time events fire once per run; they are
                    // skipped while the cache reports that the second half has not started.
                    if (RunSegmentCache.IsSecondHalf || !RunSegmentCache.CheckIsInSecondHalf(_message.ElapsedTime, _startSecondHalf))
                    {
                        break;
                    }

                    // Set before publishing so later ticks stop at the guard above.
                    RunSegmentCache.IsSecondHalf = true;
                    _eventAggregator.GetEvent<HalfTimeEvent>().Publish(true);
                    _eventAggregator.GetEvent<LedLightChanged>().Publish(true);

                    break;

                case ClockType.Warmup:

                    var introductionPerformanceDuration = GetIntroductionPerformanceDuration();

                    OverTime = introductionPerformanceDuration.HasValue && _message.ElapsedTime > introductionPerformanceDuration.Value;
                    break;

                // Judgement, warmup-group and ice-resurfacing clocks never report overtime.
                case ClockType.IceResurfacing:
                default:

                    OverTime = false;
                    break;
            }
        }

        /// <summary>
        /// Picks the clock for states with no fixed clock (empty ice, tech panel setup) from the
        /// last entry's time-entry type: no type or a competitor entry gives Warmup, a warmup entry
        /// gives WarmupGroup, an ice-resurfacing entry gives IceResurfacing, and any other value
        /// throws.
        /// </summary>
        private ClockType GetClockType()
        {
            var timeEntryType = _lastStateMachineEventArgs?.TimeEntryType;

            if (timeEntryType != null)
            {
                switch (timeEntryType.GetValueOrDefault())
                {
                    case TimeEntry.Types.Competitor:

                        break;
                    case TimeEntry.Types.Warmup:

                        return ClockType.WarmupGroup;
                    case TimeEntry.Types.IceResurfacing:

                        return ClockType.IceResurfacing;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return ClockType.Warmup;
        }

        /// <summary>
        /// Padding for a countdown started from stopped: starting at 2:00 puts the start instant
        /// 2:00.999 ahead, so the truncated seconds show 2:00 for almost a full second before
        /// dropping to 1:59.
        /// </summary>
        private static TimeSpan GetExtraDuration()
        {
            return new TimeSpan(0, 0, 0, 0, 999);
        }

        /// <summary>
        /// Without a schedule the rule's duration is used, zero if unset; with one, the entry for
        /// the current resurfacing group number wins, else the schedule's general resurfacing
        /// duration.
        /// </summary>
        private TimeSpan GetIceResurfacingDuration()
        {
            return !IsSegmentScheduleAvailable()
                       ? _segmentRule.IceResurfacing ?? TimeSpan.Zero
                       : GetIceResurfacingTimeSpan() ?? _segmentScheduleDto.IceResurfacing;
        }

        /// <summary>
        /// Duration of the first schedule entry whose group number matches _numberIceResurfacing,
        /// or null when none matches.
        /// </summary>
        private TimeSpan? GetIceResurfacingTimeSpan()
        {
            return _segmentScheduleDto.IceResurfacings.FirstOrDefault(dto => dto.GroupNumber == _numberIceResurfacing)?.Duration;
        }

        /// <summary>
        /// With a schedule its value is used, otherwise the rule's; a null result means no overtime
        /// limit.
        /// </summary>
        private TimeSpan? GetIntroductionPerformanceDuration()
        {
            return IsSegmentScheduleAvailable() ? _segmentScheduleDto.IntroductionPerformance : _segmentRule.IntroductionPerformance;
        }

        private TimeSpan? GetPerformanceDuration()
        {
            return IsSegmentScheduleAvailable() ? _segmentScheduleDto.Performance : _segmentRule.Performance;
        }

        /// <summary>
        /// Countdown start for a warmup group: the schedule value when a schedule exists, otherwise
        /// the rule's, zero if unset.
        /// </summary>
        private TimeSpan GetWarmupGroupDuration()
        {
            return IsSegmentScheduleAvailable()
                       ? _segmentScheduleDto.WarmupGroup
                       : _segmentRule.WarmupGroup ?? TimeSpan.Zero;
        }

        private bool IsSegmentScheduleAvailable()
        {
            return _segmentScheduleDto != null;
        }

        /// <summary>
        /// Freezes the clock but keeps its elapsed time so Resume can continue from it. Marking it
        /// not stopped lets Resume take its paused path, while ResetTime and SetStoredTime refuse
        /// to act until a stop.
        /// </summary>
        private void Pause()
        {
            _timePaused = true;
            _timeStopped = false;

            _timer.Stop();
            _message.IsClockRunning = false;

            PublishTime();
        }

        /// <summary>
        /// Writes the time onto a freshly loaded competitor result in its own committed
        /// transaction. The field is chosen by the selected clock as Stop left it: Warmup fills
        /// WarmupTime, RunPerformance fills Duration, each zero when resetting; the other known
        /// clocks store nothing and an unknown value throws.
        /// </summary>
        private void PersistTimeAfterStop(CompetitorResult competitorResult, bool resetDuration)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var target = session.Get<CompetitorResult>(competitorResult.Id);

                    switch (ClockType)
                    {
                        case ClockType.Warmup:

                            target.ExecutedProgram.WarmupTime = resetDuration ? TimeSpan.Zero : _message.ElapsedTime;

                            break;
                        case ClockType.RunPerformance:

                            target.ExecutedProgram.Duration = resetDuration ? TimeSpan.Zero : _message.ElapsedTime;

                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                        case ClockType.Judgement:
                        case ClockType.WarmupGroup:
                        case ClockType.IceResurfacing:
                            break;
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Sends the shared message with a temporary announcer-only flag and clears it afterwards,
        /// so the timer's later publishes are not flagged.
        /// </summary>
        private void PublishTime(bool refreshAnnouncerOnly = false)
        {
            _message.RefreshAnnouncerOnly = refreshAnnouncerOnly;
            LiveHub.PublishTime(_message);
            _message.RefreshAnnouncerOnly = false;
        }

        /// <summary>
        /// Sends a separate message, so the clock and time of the live message stay untouched.
        /// </summary>
        private void PublishTime(ClockType clockType, TimeSpan duration, bool refreshAnnouncerOnly = false)
        {
            var tc = new TimeChange
                     {
                         SelectedClock = clockType,
                         ElapsedTime = duration,
                         RefreshAnnouncerOnly = refreshAnnouncerOnly
                     };

            LiveHub.PublishTime(tc);
        }

        /// <summary>
        /// Each of the nine states gets the same five actions; the clock they act on is fixed per
        /// state, except for empty ice and tech panel setup, which use GetClockType.
        /// </summary>
        private void RegisterPausingAndResumingStates(IStateMachine<States, Actions> stateMachine)
        {
            stateMachine.In(States.IceIsEmpty).On(Actions.Pause).Execute(() => Pause());
            stateMachine.In(States.SetupTechPanel).On(Actions.Pause).Execute(() => Pause());
            stateMachine.In(States.SkaterIsPresenting).On(Actions.Pause).Execute(() => Pause());
            stateMachine.In(States.SkaterInPosition).On(Actions.Pause).Execute(() => Pause());
            stateMachine.In(States.SkaterPerforming).On(Actions.Pause).Execute(() => Pause());
            stateMachine.In(States.JudgesAreScoring).On(Actions.Pause).Execute(() => Pause());
            stateMachine.In(States.ShowingScores).On(Actions.Pause).Execute(() => Pause());
            stateMachine.In(States.WarmupGroupOnIce).On(Actions.Pause).Execute(() => Pause());
            stateMachine.In(States.IceMachineOnIce).On(Actions.Pause).Execute(() => Pause());

            // Continue after a Pause resumes from the kept time; otherwise it starts the clock
            // from the current elapsed time.
            stateMachine.In(States.IceIsEmpty).On(Actions.Continue).Execute(() => Resume(GetClockType()));
            stateMachine.In(States.SetupTechPanel).On(Actions.Continue).Execute(() => Resume(GetClockType()));
            stateMachine.In(States.SkaterIsPresenting).On(Actions.Continue).Execute(() => Resume(ClockType.Warmup));
            stateMachine.In(States.SkaterInPosition).On(Actions.Continue).Execute(() => Resume(ClockType.Warmup));
            stateMachine.In(States.SkaterPerforming).On(Actions.Continue).Execute(() => Resume(ClockType.RunPerformance));
            stateMachine.In(States.JudgesAreScoring).On(Actions.Continue).Execute(() => Resume(ClockType.Judgement));
            stateMachine.In(States.ShowingScores).On(Actions.Continue).Execute(() => Resume(ClockType.Judgement));
            stateMachine.In(States.WarmupGroupOnIce).On(Actions.Continue).Execute(() => Resume(ClockType.WarmupGroup));
            stateMachine.In(States.IceMachineOnIce).On(Actions.Continue).Execute(() => Resume(ClockType.IceResurfacing));

            // Stop here passes no event arguments, so nothing is persisted and no ClockChanged
            // event fires.
            stateMachine.In(States.IceIsEmpty).On(Actions.Stop).Execute(() => Stop(GetClockType()));
            stateMachine.In(States.SetupTechPanel).On(Actions.Stop).Execute(() => Stop(GetClockType()));
            stateMachine.In(States.SkaterIsPresenting).On(Actions.Stop).Execute(() => Stop(ClockType.Warmup));
            stateMachine.In(States.SkaterInPosition).On(Actions.Stop).Execute(() => Stop(ClockType.Warmup));
            stateMachine.In(States.SkaterPerforming).On(Actions.Stop).Execute(() => Stop(ClockType.RunPerformance));
            stateMachine.In(States.JudgesAreScoring).On(Actions.Stop).Execute(() => Stop(ClockType.Judgement));
            stateMachine.In(States.ShowingScores).On(Actions.Stop).Execute(() => Stop(ClockType.Judgement));
            stateMachine.In(States.WarmupGroupOnIce).On(Actions.Stop).Execute(() => Stop(ClockType.WarmupGroup));
            stateMachine.In(States.IceMachineOnIce).On(Actions.Stop).Execute(() => Stop(ClockType.IceResurfacing));

            stateMachine.In(States.IceIsEmpty).On(Actions.Reset).Execute(() => Reset(GetClockType()));
            stateMachine.In(States.SetupTechPanel).On(Actions.Reset).Execute(() => Reset(GetClockType()));
            stateMachine.In(States.SkaterIsPresenting).On(Actions.Reset).Execute(() => Reset(ClockType.Warmup));
            stateMachine.In(States.SkaterInPosition).On(Actions.Reset).Execute(() => Reset(ClockType.Warmup));
            stateMachine.In(States.SkaterPerforming).On(Actions.Reset).Execute(() => Reset(ClockType.RunPerformance));
            stateMachine.In(States.JudgesAreScoring).On(Actions.Reset).Execute(() => Reset(ClockType.Judgement));
            stateMachine.In(States.ShowingScores).On(Actions.Reset).Execute(() => Reset(ClockType.Judgement));
            stateMachine.In(States.WarmupGroupOnIce).On(Actions.Reset).Execute(() => Reset(ClockType.WarmupGroup));
            stateMachine.In(States.IceMachineOnIce).On(Actions.Reset).Execute(() => Reset(ClockType.IceResurfacing));

            // Adjust is the only action that passes its arguments on, because they carry the
            // requested duration.
            stateMachine.In(States.IceIsEmpty).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, GetClockType()));
            stateMachine.In(States.SetupTechPanel).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, GetClockType()));
            stateMachine.In(States.SkaterIsPresenting).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, ClockType.Warmup));
            stateMachine.In(States.SkaterInPosition).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, ClockType.Warmup));
            stateMachine.In(States.SkaterPerforming).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, ClockType.RunPerformance));
            stateMachine.In(States.JudgesAreScoring).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, ClockType.Judgement));
            stateMachine.In(States.ShowingScores).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, ClockType.Judgement));
            stateMachine.In(States.WarmupGroupOnIce).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, ClockType.WarmupGroup));
            stateMachine.In(States.IceMachineOnIce).On(Actions.Adjust).Execute<StateMachineEventArgs>(args => Adjust(args, ClockType.IceResurfacing));
        }

        /// <summary>
        /// Selects the clock, clears overtime, shows the clock and resets the time; the time reset
        /// is skipped unless the clock is stopped.
        /// </summary>
        private void Reset(ClockType clockType)
        {
            ClockType = clockType;
            OverTime = false;

            ShowClock(true);
            ResetTime();
        }

        /// <summary>
        /// Loads the starting value of the current time entry into the message and publishes it,
        /// but only when stopped and when the last entry carried a time-entry type.
        /// </summary>
        private void ResetTime()
        {
            if (!_timeStopped)
            {
                LoggingWrapper.Info("Clock not stopped. Reset time not done.");
                return;
            }

            if (_lastStateMachineEventArgs is null)
            {
                return;
            }

            var timeEntryType = _lastStateMachineEventArgs?.TimeEntryType;

            if (timeEntryType is null)
            {
                return;
            }

            // Warmup and ice-resurfacing entries load their countdown durations whatever clock is
            // selected; a competitor entry falls through to reset the selected count-up clock to
            // zero.
            switch (timeEntryType.GetValueOrDefault())
            {
                case TimeEntry.Types.Competitor:

                    break;
                case TimeEntry.Types.Warmup:

                    var tc = new TimeChange
                             {
                                 SelectedClock = ClockType.WarmupGroup,
                                 ElapsedTime = GetWarmupGroupDuration()
                             };

                    LiveHub.PublishTime(tc); 
                    _message.ElapsedTime = tc.ElapsedTime;

                    return;
                case TimeEntry.Types.IceResurfacing:

                    var tc2 = new TimeChange
                              {
                                  SelectedClock = ClockType.IceResurfacing,
                                  ElapsedTime = GetIceResurfacingDuration()
                              };

                    LiveHub.PublishTime(tc2);
                    _message.ElapsedTime = tc2.ElapsedTime;

                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Countdown clocks keep their value here, and any unknown clock throws.
            switch (ClockType)
            {
                case ClockType.Warmup:

                    PublishTime(ClockType.Warmup, TimeSpan.Zero, false);
                    _message.ElapsedTime = TimeSpan.Zero;

                    break;
                case ClockType.RunPerformance:

                    PublishTime(ClockType.RunPerformance, TimeSpan.Zero, false);
                    _message.ElapsedTime = TimeSpan.Zero;

                    break;
                case ClockType.Judgement:

                    PublishTime(ClockType.Judgement, TimeSpan.Zero, false);
                    _message.ElapsedTime = TimeSpan.Zero;

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                case ClockType.WarmupGroup:
                case ClockType.IceResurfacing:
                    break;
            }
        }

        /// <summary>
        /// From paused, the start instant is rebuilt from the kept elapsed time with no padding and
        /// the timer restarts; otherwise it falls back to Start, which begins from the current
        /// elapsed time.
        /// </summary>
        private void Resume(ClockType clockType)
        {
            if (_timePaused)
            {
                _timePaused = false;
                _timeStopped = false;

                ClockType = clockType;
                
                SetStartTime();

                _message.IsClockRunning = true;
                _timer.Start();

                return;
            }

            Start(clockType);
        }

        /// <summary>
        /// Timer callback: stops an expiring countdown, refreshes the elapsed time and publishes
        /// only when the seconds value changed since the last publish.
        /// </summary>
        private void SendLiveMessage()
        {
            // The 150 ms window is wider than the 100 ms tick, so a tick normally lands inside it;
            // e.g. with 0:00.300 left, ticks see about 200 ms and then about 100 ms, and the
            // second one stops the clock.
            if (Math.Abs(_message.ElapsedTime.TotalMilliseconds) <= 150
             && _message.SelectedClock is ClockType.WarmupGroup or ClockType.IceResurfacing)
            {
                Stop(_message.SelectedClock);
            }
            
            // Still recomputed after the stop above, from the unchanged start instant.
            UpdateLiveTimeInMessage();

            // Compares only the Seconds component (0 to 59), so ticks within the same second are
            // dropped; e.g. 1:05.2 after a publish at 1:05.1 sends nothing. The first tick always
            // publishes.
            if (LastLiveTime.HasValue && _message.ElapsedTime.Seconds == LastLiveTime.Value.Seconds)
            {
                return;
            }

            CorrectLiveClockSettings();
            PublishTime();
            TriggerTime();

            LastLiveTime = _message.ElapsedTime;
        }

        /// <summary>
        /// Loads the stored times in the order judgement, performance, warmup. Each call overwrites
        /// the message's elapsed time, so when a current competitor result exists, its warmup time
        /// is what remains.
        /// </summary>
        private void SetAll()
        {
            SetStoredTime(ClockType.Judgement);
            SetStoredTime(ClockType.RunPerformance);
            SetStoredTime(ClockType.Warmup);
        }

        /// <summary>
        /// Count-up clocks put the start instant in the past by the elapsed time; countdown clocks
        /// put it in the future by the remaining time, plus GetExtraDuration when requested and at
        /// least one whole second remains.
        /// </summary>
        private void SetStartTime(bool withExtraDuration = false)
        {
            if (ClockType is ClockType.IceResurfacing or ClockType.WarmupGroup)
            {
                var extraDuration = TimeSpan.Zero;
                // The int cast truncates, so 0:00.800 left gets no padding.
                if (withExtraDuration && (int)_message.ElapsedTime.TotalSeconds > 0)
                {
                    extraDuration = GetExtraDuration();
                }

                _startTime = DateTime.Now.Add(_message.ElapsedTime).Add(extraDuration);

                return;
            }

            // E.g. 1:30 elapsed puts the start 1:30 ago, so the next tick shows about 1:30.1.
            _startTime = DateTime.Now.Subtract(_message.ElapsedTime);
        }

        /// <summary>
        /// Acts only when stopped. It reads the current competitor result's stored times in a
        /// rolled-back transaction, then publishes and loads the value for the given clock:
        /// judgement always gets zero, countdown clocks are left alone and unknown clocks throw.
        /// With no competitor result nothing changes.
        /// </summary>
        private void SetStoredTime(ClockType clockType)
        {
            if (!_timeStopped)
            {
                LoggingWrapper.Info("Clock not stopped. Store time not done.");
                return;
            }

            TimeSpan warmupTime;
            TimeSpan programTime;
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitorResult = session.Get<CompetitorResult>(RunSegmentCache.GetCurrentCompetitorResultId());

                    if (competitorResult is null)
                    {
                        return;
                    }

                    warmupTime = competitorResult.ExecutedProgram.WarmupTime;
                    programTime = competitorResult.ExecutedProgram.Duration;

                    transaction.Rollback();
                }
            }

            switch (clockType)
            {
                case ClockType.Warmup:

                    PublishTime(ClockType.Warmup, warmupTime, false);
                    _message.ElapsedTime = warmupTime;

                    break;

                case ClockType.RunPerformance:

                    PublishTime(ClockType.RunPerformance, programTime, false);
                    _message.ElapsedTime = programTime;
                    break;

                case ClockType.Judgement:

                    PublishTime(ClockType.Judgement, TimeSpan.Zero, false);
                    _message.ElapsedTime = TimeSpan.Zero;

                    break;

                default:
                    throw new ArgumentOutOfRangeException();

                case ClockType.WarmupGroup:
                case ClockType.IceResurfacing:
                    break;
            }
        }

        /// <summary>
        /// Tells the live hub whether the clock display is visible; every call here passes true.
        /// </summary>
        private void ShowClock(bool showClock)
        {
            LiveHub.PublishClockChanges(new ClockDetails
                                        {
                                            ShowClock = showClock
                                        });
        }

        /// <summary>
        /// Starts from whatever elapsed time the message currently holds.
        /// </summary>
        private void Start(ClockType clockType)
        {
            Start(_message.ElapsedTime, clockType);
        }

        /// <summary>
        /// When not paused, overwrites the elapsed time, selects the clock and starts the timer,
        /// with padding only if the clock was stopped. When paused, it defers to Resume, which
        /// keeps the paused time and ignores duration.
        /// </summary>
        private void Start(TimeSpan duration, ClockType clockType)
        {
            if (!_timePaused)
            {
                _message.ElapsedTime = duration;
                ClockType = clockType;

                SetStartTime(_timeStopped);

                _timeStopped = false;
                _message.IsClockRunning = true;
                _timer.Start();
                LoggingWrapper.Info($"Clock {clockType} started.");
                return;
            }

            Resume(clockType);
        }

        /// <summary>
        /// Halts the timer, marks stopped and publishes the final time. It raises ClockChanged
        /// unless resetting or called without arguments, persists, and only then zeroes the elapsed
        /// time, so the published and stored values are the final reading.
        /// </summary>
        private void Stop(StateMachineEventArgs eventArgs, ClockType clockType, bool resetDuration = false)
        {
            _timePaused = false;
            _timeStopped = true;
            
            _timer.Stop();
            _message.IsClockRunning = false;
            
            // A request to stop Warmup keeps RunPerformance selected when that clock is current;
            // any other pair switches to the requested clock, and that choice decides what
            // PersistTimeAfterStop writes.
            if (ClockType is not ClockType.RunPerformance || clockType is not ClockType.Warmup)
            {
                ClockType = clockType;
            }

            LoggingWrapper.Info("Clock stopped.");
            PublishTime();

            if (!resetDuration && eventArgs != null)
            {
                TriggerTime();
            }

            StoreDuration(eventArgs, resetDuration);

            // Zeroed after persisting, so the next Start without a duration begins at zero unless
            // ResetTime, SetStoredTime or Adjust sets a value first.
            _message.ElapsedTime = TimeSpan.Zero;
        }

        /// <summary>
        /// Persists only when the arguments carry a competitor result.
        /// </summary>
        private void StoreDuration(StateMachineEventArgs eventArgs, bool resetDuration)
        {
            if (eventArgs?.CompetitorResult != null)
            {
                PersistTimeAfterStop(eventArgs.CompetitorResult, resetDuration);
            }
        }

        /// <summary>
        /// Outside legacy mode, publishes the clock through the event aggregator. RunningTime uses
        /// only the Minutes and Seconds components, so 1:02:03 shows as 02:03.
        /// </summary>
        private void TriggerTime()
        {
            if (LegacySetting.UseLegacyMode())
            {
                return;
            }

            var elapsedTime = _message.ElapsedTime;
            var clockInformation = new ClockInformation
                                   {
                                       ClockType = _message.SelectedClock,
                                       IsRunning = _message.IsClockRunning,
                                       RunningTime = $"{elapsedTime.Minutes:D2}:{elapsedTime.Seconds:D2}",
                                       RunningTimeSpan = elapsedTime,
                                       Ticks = elapsedTime.Ticks
                                   };

            _eventAggregator.GetEvent<ClockChanged>().Publish(clockInformation);
        }

        /// <summary>
        /// Does nothing until a start instant has been set. A countdown's start instant lies ahead,
        /// so the negative difference is negated into the remaining time; once that instant has
        /// passed, the difference is positive and grows.
        /// </summary>
        private void UpdateLiveTimeInMessage()
        {
            if (default(DateTime) == _startTime)
            {
                return;
            }

            var duration = DateTime.Now.Subtract(_startTime);

            _message.ElapsedTime = duration < TimeSpan.Zero ? duration.Negate() : duration;
        }

        /// <summary>
        /// Skips when the arguments carry no segment, which keeps the previous rule and schedule.
        /// Otherwise it disposes the old rule through the factory, then takes the rule, second-half
        /// start and mapped schedule from a freshly loaded segment.
        /// </summary>
        private void UpdateSegmentRules(StateMachineEventArgs eventArgs)
        {
            if (eventArgs?.Segment is null)
            {
                return;
            }

            SegmentRuleFactory.Dispose(_segmentRule);

            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(eventArgs.Segment.Id);

                    _segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
                    _startSecondHalf = segment.StartSecondHalf;

                    _segmentScheduleDto = Mapper.Map<SegmentScheduleDto>(segment.SegmentSchedule);

                    // Nothing was changed, so rolling back just ends the read.
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Entry of the empty-ice state. Segment data must be reloaded before ResetTime, which
        /// reads the warmup-group and ice-resurfacing durations from it; SetAll then restores
        /// stored times, and both act only if the clock is stopped.
        /// </summary>
        private void OnRunningEntered(StateMachineEventArgs args)
        {
            _lastStateMachineEventArgs = args;

            // For other entry types the number from the last resurfacing entry is kept.
            if (_lastStateMachineEventArgs?.TimeEntryType == TimeEntry.Types.IceResurfacing)
            {
                _numberIceResurfacing = _lastStateMachineEventArgs.NumberIceResurfacing;
            }

            UpdateSegmentRules(args);
            ResetTime();
            SetAll();
        }
    }
}
