/*
 * Turns each incoming segment-running message into database updates, state machine transitions,
 * clock events and scoreboard requests, choosing the path by its three-letter command.
 * Running-time ticks and live-TV messages return before any session is opened. Every other message
 * opens a session and transaction and checks that the cached segment matches the message. If the
 * selected schedule entry is a warm-up or ice-resurfacing slot, the command only drives the period
 * logic; otherwise each list present in the message goes to its sub-mapper, one object is saved,
 * the transaction commits and the state machine is advanced. The clock and period flags and the
 * last running time persist between calls, so the order in which messages arrive matters.
 */
using Appccelerate.StateMachine;
using Appccelerate.StateMachine.Machine;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Event.Clock;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Workflow;
using MelbeVex.Osis.Dtos;
using MelbeVex.Osis.Mapper.SubMapper;
using NHibernate;
using Prism.Events;
using ServiceContracts.RunPerformance;
using ServiceContracts.ScoreBoard;
using System;
using System.Linq;

namespace MelbeVex.Osis.Mapper
{
  /// <summary>
  /// Holds per-stream state in its fields, so the same instance has to receive consecutive messages
  /// for the clock and period logic to line up.
  /// </summary>
  public class SegmentRunningMapper : ISegmentRunningMapper
  {
    /// <summary>
    /// Command codes, compared case-sensitively and exactly with root.Action.Command by
    /// string.Equals and the switch statements.
    /// </summary>
    private const string CLEAR_SCOREBOARD = "CLR";
    private const string ICE_RESURFACING = "ICE";
    private const string INTERMEDIATE_RESULT = "IRS";
    private const string LAST_RESULT_MESSAGE = "1SC";
    private const string LIVE_SCORE = "ELS";
    private const string LIVE_TV = "LTV";
    private const string NEXT = "NXT";
    private const string RUNNING_TIME = "TIM";
    private const string SHOW_NAME = "NAM";
    private const string TEAM_INTERMEDIATE_RESULT = "TR1";
    private const string TIME_BACKWARD = "TBW";
    private const string TIME_CLEAR = "TCL";
    private const string TIME_FORWARD = "TFW";
    private const string TIME_PAUSE = "TPA";
    private const string TIME_STOP = "TST";
    private const string UPDATE_RANKING = "URK";
    private const string WARMUP_GROUP = "WUP";

    /// <summary>
    /// Registered with the machine in the constructor; its CurrentState decides how tick, stop and
    /// time-forward commands are handled.
    /// </summary>
    private readonly CurrentStateExtension _currentStateExtension;
    private readonly IStateMachine<States, Actions> _stateMachine;
    /// <summary>
    /// Period flags are set by WUP or ICE and cleared only by a stop or clear that follows a
    /// started period timer; setting one always clears the other.
    /// </summary>
    private bool _isIceResurfacingPeriod;
    /// <summary>
    /// Clock flags are written only through SetCurrentClock, so at most one is true;
    /// GetCurrentClockType reads them to label published clock events.
    /// </summary>
    private bool _isIceResurfacingRunningTime;
    /// <summary>
    /// Set when TBW starts a warm-up-group or ice-resurfacing timer; a TST or TCL ends the period
    /// only while this is true.
    /// </summary>
    private bool _isRunningTimeStarted;
    private bool _isRunPerformanceRunningTime;
    private bool _isWarmupGroupPeriod;
    private bool _isWarmupGroupRunningTime;
    private bool _isWarmupRunningTime;
    /// <summary>
    /// Last value received with a TIM command, reused as the displayed time by every later
    /// TriggerTime call until the next tick replaces it.
    /// </summary>
    private string _runningTime = string.Empty;

    public SegmentRunningMapper(IStateMachine<States, Actions> stateMachine)
    {
      _stateMachine = stateMachine;
      _currentStateExtension = new CurrentStateExtension();
      _stateMachine.AddExtension(_currentStateExtension);
    }

    /// <summary>
    /// These properties are injected after construction and dereferenced without null checks, so
    /// all of them must be set before MapSegmentRunning is called.
    /// </summary>
    public ILoggingWrapper AppLog { get; set; }

    public IRunSegmentCache Cache { get; set; }

    public ICategoryResultsMapper CategoryResultsMapper { get; set; }

    public IDeductionMapper DeductionMapper { get; set; }

    public IElementsDataMapper ElementsMapper { get; set; }

    public IEventAggregator EventAggregator { get; set; }

    public IJudgesDataMapper JudgesDataMapper { get; set; }

    public IPerformanceDetailsMapper PerformanceDetailsMapper { get; set; }

    public IScoreBoardControlHub ScoreBoardControlHub { get; set; }

    public ISegmentResultsMapper SegmentResultsMapper { get; set; }

    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

    public ISegmentStartListMapper SegmentStartListMapper { get; set; }

    public ISessionManager SessionManager { get; set; }

    public ITeamResultMapper TeamResultMapper { get; set; }

    public void MapSegmentRunning(OsisSegmentRunning root)
    {
      // Which flags end up set decides which single object is passed to session.Save further down.
      var isCompetitorResultDataChanged = false;
      var isResultDataChanged = false;
      var isCategoryResultDataChanged = false;

      // Ticks are handled without the database: store the time, maybe switch clocks, publish, and
      // stop.
      if (string.Equals(root.Action?.Command, RUNNING_TIME))
      {
        _runningTime = root.Action?.RunningTime ?? string.Empty;
        // A tick only selects the run clock while the machine is in SkaterPerforming; in other
        // states the clock chosen earlier by a warm-up, ice-resurfacing or show-name command stays
        // in effect.
        if (_currentStateExtension.CurrentState == States.SkaterPerforming)
        {
          SetCurrentClock(ClockType.RunPerformance);
        }

        // Publishes nothing if no clock has been selected yet, because GetCurrentClockType then
        // returns null.
        TriggerTime(root);
        return;
      }

      if (string.Equals(root.Action?.Command, LIVE_TV))
      {
        return;
      }

      using (var session = SessionManager.GetSession())
      {
        using (var transaction = session.BeginTransaction())
        {
          // Zero means no segment is selected; returning inside the using blocks disposes the
          // transaction without a commit.
          if (Cache.GetSegmentId() == 0)
          {
            return;
          }

          var segment = session.Get<Segment>(Cache.GetSegmentId());

          // Messages for a different segment than the one selected locally are logged and dropped
          // without any change.
          if (segment.OsisId != root.SegmentId)
          {
            AppLog.Warn("Not correct Segment Selected");
            return;
          }

          bool isWarmupPeriod = false;
          var currentWarmupGroup = 0;
          TimeEntry timeEntry = GetCurrentTimeEntry(segment);

          if (timeEntry != null)
          {
            currentWarmupGroup = timeEntry.WarmupGroup;
            // Warm-up and ice-resurfacing slots have no competitor data to map, so the command
            // only feeds the period logic and the method returns below.
            if (timeEntry.Type == TimeEntry.Types.Warmup || timeEntry.Type == TimeEntry.Types.IceResurfacing)
            {
              isWarmupPeriod = true;
              SetStateMachineWithoutCompetitorResult(root);
            }
          }

          // Called after the period logic so that a TBW which has just selected the warm-up-group
          // or ice clock publishes its start event for that clock in the same message.
          TriggerTime(root);
          // For a NAM command with a known participant this also fires SelectSkater on the state
          // machine.
          CompetitorResult competitorResult = GetCurrentCompetitor(root, segment);
          if (competitorResult == null || isWarmupPeriod)
          {
            // Inside a warm-up slot, a WUP command additionally shows the athletes of that slot's
            // group on the scoreboard when the group number is positive.
            if (string.Equals(root.Action?.Command, WARMUP_GROUP) && currentWarmupGroup > 0)
            {
              PublishWarmupGroup(currentWarmupGroup);
            }
            return;
          }

          // Each block runs only when its part of the message is present and records whether
          // competitor, segment or category data changed.
          if (root.ElementList?.Elements.Count > 0)
          {
            ElementsMapper.Map(root.ElementList, competitorResult);
            isCompetitorResultDataChanged = true;
          }

          if (root.JudgeData?.JudgeNo != null)
          {
            JudgesDataMapper.Map(root.JudgeData, competitorResult);
            isCompetitorResultDataChanged = true;
          }

          if (root.SegmentResultList?.Count > 0)
          {
            SegmentResultsMapper.Map(root.SegmentResultList, segment);
            isResultDataChanged = true;
          }

          if (root.CategoryResultList?.Count > 0)
          {
            CategoryResultsMapper.Map(root.CategoryResultList, segment);
            isCategoryResultDataChanged = true;
          }

          if (root.TeamResultList?.Count > 0)
          {
            TeamResultMapper.Map(root.TeamResultList, segment);
            isResultDataChanged = true;
          }

          if (root.SegmentStartList?.Count > 0)
          {
            SegmentStartListMapper.Map(root.SegmentStartList, segment);
            isResultDataChanged = true;
          }

          if (root.DeductionList != null)
          {
            DeductionMapper.Map(root.DeductionList, competitorResult);
            isCompetitorResultDataChanged = true;
          }

          if (root.PerformanceDetails != null)
          {
            PerformanceDetailsMapper.Map(root.PerformanceDetails, competitorResult);
            isCompetitorResultDataChanged = true;
          }

          // Only one Save is issued, with category changes taking precedence over segment-level
          // changes and those over competitor-level changes.
          if (isCategoryResultDataChanged)
          {
            session.Save(segment.ParentCategory);
          }
          else if (isResultDataChanged)
          {
            session.Save(segment);
          }
          else if (isCompetitorResultDataChanged)
          {
            session.Save(competitorResult);
          }

          transaction.Commit();
          // Runs after Commit, so a failing commit throws before any transition is fired.
          SetStateMachine(root, competitorResult);
        }

        // Scoreboard and result notifications go out after the transaction block has closed, using
        // only cached ids.
        PublishInformation(root);
      }
    }

    /// <summary>
    /// Keeps the cached result when its entry already carries the message's participant id;
    /// otherwise searches the segment, returning null when no entry matches.
    /// </summary>
    private static CompetitorResult FindCompetitorResultForIndividualEvent(OsisSegmentRunning root, CompetitorResult competitorResult, Segment segment)
    {
      return competitorResult?.Entry.OsisId == root.Action.CurrentParticipantId
               ? competitorResult
               : segment.CompetitorResults.FirstOrDefault(result => result.Entry.OsisId == root.Action.CurrentParticipantId);
    }

    /// <summary>
    /// For teams the participant id belongs to the participating team member, so the match is made
    /// on that member instead of on the entry; the search passes null as the competitor.
    /// </summary>
    private static CompetitorResult FindCompetitorResultForTeamEvent(OsisSegmentRunning root, CompetitorResult competitorResult, Segment segment)
    {
      TeamMember member = (competitorResult?.Entry.Competitor as Team)?.GetParticipatingTeamMember(segment, competitorResult.Competitor);
      if (member != null &&
          member.OsisId == root.Action.CurrentParticipantId)
      {
        return competitorResult;
      }

      return segment.CompetitorResults.FirstOrDefault(result => (result.Entry.Competitor as Team)?.GetParticipatingTeamMember(segment, null)?.OsisId == root.Action.CurrentParticipantId);
    }

    /// <summary>
    /// Checked in a fixed order: warm-up group, ice resurfacing, warm-up, run performance. Returns
    /// null before any clock is chosen or after the judgement clock was selected, since that clears
    /// every flag.
    /// </summary>
    private ClockType? GetCurrentClockType()
    {
      if (_isWarmupGroupRunningTime)
      {
        return ClockType.WarmupGroup;
      }

      if (_isIceResurfacingRunningTime)
      {
        return ClockType.IceResurfacing;
      }

      if (_isWarmupRunningTime)
      {
        return ClockType.Warmup;
      }

      if (_isRunPerformanceRunningTime)
      {
        return ClockType.RunPerformance;
      }

      return null;
    }

    /// <summary>
    /// Starts from the result whose Id matches the cached id and returns it unchanged when the
    /// message carries no action or participant id. When a participant id is given but matches
    /// nothing, it logs a warning and returns null. The returned result is not written back to the
    /// cache here.
    /// </summary>
    private CompetitorResult GetCurrentCompetitor(OsisSegmentRunning root, Segment segment)
    {
      var cachedId = Cache.GetCurrentCompetitorResultId();
      CompetitorResult competitorResultData = segment.CompetitorResults.FirstOrDefault(result => result.Id == cachedId);

      if (root.Action == null)
      {
        return competitorResultData;
      }

      if (string.IsNullOrEmpty(root.Action.CurrentParticipantId))
      {
        return competitorResultData;
      }

      var competitorResult = segment.ParentCategory.ParentEvent.IsTeamCompetition
                               ? FindCompetitorResultForTeamEvent(root, competitorResultData, segment)
                               : FindCompetitorResultForIndividualEvent(root, competitorResultData, segment);

      if (competitorResult == null)
      {
        AppLog.Warn("current Competitor not Found OsisID: " + root.Action.CurrentParticipantId);
        competitorResultData = null;
      }
      else
      {
        // SelectSkater is fired for NAM even when the participant is the one already cached, using
        // the position in the time schedule and false as the last argument.
        if (SHOW_NAME.Equals(root.Action.Command))
        {
          var competitorOrderId = GetScheduleOrderId(segment, competitorResult);
          _stateMachine.Fire(Actions.SelectSkater, new StateMachineEventArgs(competitorResult, competitorOrderId, false));
        }

        if (Equals(competitorResult, competitorResultData))
        {
          return competitorResultData;
        }

        competitorResultData = competitorResult;
        AppLog.TraceMessage($"Set new current Competitor Result: {competitorResult.Id} ({competitorResult.Entry.Competitor.GetName()})");
      }

      return competitorResultData;
    }

    /// <summary>
    /// Maps the cached start-list order id, which is 1-based, onto the schedule: an id of 3 returns
    /// Times[2], while 0, a negative id or one above Times.Count returns null.
    /// </summary>
    private TimeEntry GetCurrentTimeEntry(Segment segment)
    {
      // The calculator is handed back to the factory for disposal as soon as the schedule is
      // built.
      ISegmentScheduleCalc mgr = SegmentScheduleCalcFactory.Create();
      SegmentSchedule schedule = mgr.CreateTimeSchedule(segment);
      SegmentScheduleCalcFactory.Dispose(mgr);
      if (schedule != null)
      {
        var selectedOrderId = Cache.GetSelectedStartListOrderId();
        if (selectedOrderId <= 0 || selectedOrderId > schedule.Times.Count)
        {
          return null;
        }

        return schedule.Times[selectedOrderId - 1];
      }

      AppLog.Error("time schedule is null");
      return null;
    }

    /// <summary>
    /// Returns the 1-based position of the competitor's entry in the time schedule, or 0 when the
    /// schedule, its list or a matching entry is missing; an entry at index 4 yields 5.
    /// </summary>
    private int GetScheduleOrderId(Segment segment, CompetitorResult competitorResultNew)
    {
      ISegmentScheduleCalc mgr = SegmentScheduleCalcFactory.Create();
      SegmentSchedule schedule = mgr.CreateTimeSchedule(segment);
      SegmentScheduleCalcFactory.Dispose(mgr);
      if (schedule == null)
      {
        AppLog.Error("time schedule is null");
        return 0;
      }

      if (schedule.Times == null)
      {
        AppLog.Error("time schedule time entry list is null");
        return 0;
      }

      // Entries are matched by result Id; entries without a competitor result never match.
      var entry = schedule.Times?.FirstOrDefault(entry => entry.CompetitorResult?.Id == competitorResultNew?.Id);
      if (entry?.CompetitorResult == null)
      {
        AppLog.Error("time entry is null");
        return 0;
      }

      if (schedule.Times == null)
      {
        return 0;
      }

      var index = schedule.Times.IndexOf(entry);
      if (index >= 0)
      {
        return index + 1;
      }

      AppLog.Error("time entry " + entry.Type + " not found.");
      return index;
    }

    /// <summary>
    /// Only IRS, TR1, CLR, URK and ELS produce output; any other command, or a message without an
    /// action, does nothing here.
    /// </summary>
    private void PublishInformation(OsisSegmentRunning root)
    {
      switch (root.Action?.Command)
      {
        case INTERMEDIATE_RESULT:
          {
            var request = new PresentResultRequest
            {
              SegmentId = Cache.GetSegmentId(),
              Screen = Screen.IntermediateResults
            };
            ScoreBoardControlHub.PresentResult(request);
            break;
          }

        case TEAM_INTERMEDIATE_RESULT:
          {
            var request = new PresentResultTeamRequest
            {
              SegmentId = Cache.GetSegmentId(),
              Screen = Screen.TeamIntermediateResult,
              WithHighlight = true
            };
            ScoreBoardControlHub.PresentTeamResult(request);
            break;
          }

        case CLEAR_SCOREBOARD:
          {
            var request = new ClearRequest { Clear = ClearType.All };
            ScoreBoardControlHub.Clear(request);
            break;
          }

        case UPDATE_RANKING:
          {
            // URK and ELS publish the same ResultChanged event for the cached segment and
            // competitor and differ only in the result type.
            var resultInformation = new ResultInformation
            {
              Result = ResultType.RankingChanged,
              SegmentId = Cache.GetSegmentId(),
              CompetitorResultId = Cache.GetCurrentCompetitorResultId()
            };
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
            break;
          }

        case LIVE_SCORE:
          {
            var resultInformation = new ResultInformation
            {
              Result = ResultType.ScoreChanged,
              SegmentId = Cache.GetSegmentId(),
              CompetitorResultId = Cache.GetCurrentCompetitorResultId()
            };
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
            break;
          }
      }
    }

    /// <summary>
    /// Asks the scoreboard to show every athlete of the given warm-up group of the cached segment.
    /// </summary>
    private void PublishWarmupGroup(int currentWarmupGroup)
    {
      AppLog.Info("Warmup group: " + currentWarmupGroup);
      var request = new PresentWarmupGroupRequest
      {
        SegmentId = Cache.GetSegmentId(),
        WarmupGroupNumber = currentWarmupGroup
      };
      ScoreBoardControlHub.PresentAllAthletesOfWarmupGroup(request);
    }

    /// <summary>
    /// Clears all four clock flags before setting one. Judgement deliberately leaves all of them
    /// false, and a value outside the handled cases throws.
    /// </summary>
    private void SetCurrentClock(ClockType clockType)
    {
      _isWarmupGroupRunningTime = false;
      _isWarmupRunningTime = false;
      _isIceResurfacingRunningTime = false;
      _isRunPerformanceRunningTime = false;

      switch (clockType)
      {
        case ClockType.Warmup:
          _isWarmupRunningTime = true;
          break;
        case ClockType.RunPerformance:
          _isRunPerformanceRunningTime = true;
          break;
        case ClockType.WarmupGroup:
          _isWarmupGroupRunningTime = true;
          break;
        case ClockType.IceResurfacing:
          _isIceResurfacingRunningTime = true;
          break;
        case ClockType.Judgement:
          break;
        default:
          throw new ArgumentOutOfRangeException("ClockType", clockType, null);
      }
    }

    /// <summary>
    /// The event args carry the selected start-list order id and true, unlike the SelectSkater call
    /// in GetCurrentCompetitor, which uses the schedule position and false.
    /// </summary>
    private void SetStateMachine(OsisSegmentRunning root, CompetitorResult competitorResult)
    {
      var args = new StateMachineEventArgs(competitorResult, Cache.GetSelectedStartListOrderId(), true);
      switch (root.Action?.Command)
      {
        // A NAM message that names a participant therefore fires SelectSkater and then
        // PresentSkater, and switches the clock to warm-up.
        case SHOW_NAME:
          SetCurrentClock(ClockType.Warmup);
          _stateMachine.Fire(Actions.PresentSkater, args);
          break;

        case TIME_STOP:
          // The stop action depends on the current state: a stop in SkaterIsPresenting ends the warm-up, in
          // any other state it ends the run.
          _stateMachine.Fire(_currentStateExtension.CurrentState == States.SkaterIsPresenting ? Actions.SkaterStopped : Actions.StopPerformance, args);
          break;

        case TIME_FORWARD:
          // Time-forward only starts the run while the machine is already in SkaterPerforming;
          // otherwise it is ignored here.
          if (_currentStateExtension.CurrentState == States.SkaterPerforming)
          {
            SetCurrentClock(ClockType.RunPerformance);
            _stateMachine.Fire(Actions.StartPerformance, args);
          }

          break;

        // 1SC moves the machine to showing scores and NXT to the next skater, each with the same
        // args.
        case LAST_RESULT_MESSAGE:
          AppLog.TraceMessage("Fire Show Scores");
          _stateMachine.Fire(Actions.ShowScores, args);
          break;

        case NEXT:
          AppLog.TraceMessage("Fire next Skater");
          _stateMachine.Fire(Actions.NextSkater, args);
          break;
      }
    }

    /// <summary>
    /// Called only while the selected schedule entry is a warm-up or ice-resurfacing slot. The
    /// expected sequence is WUP or ICE to pick the period, TBW to start its timer, then TST or TCL
    /// to end it and move on with NextSkater.
    /// </summary>
    private void SetStateMachineWithoutCompetitorResult(OsisSegmentRunning root)
    {
      switch (root.Action?.Command)
      {
        case WARMUP_GROUP:
          _isWarmupGroupPeriod = true;
          // Written as a negation so the two period flags can never both be true.
          _isIceResurfacingPeriod = !_isWarmupGroupPeriod;
          break;
        case ICE_RESURFACING:
          _isIceResurfacingPeriod = true;
          _isWarmupGroupPeriod = !_isIceResurfacingPeriod;
          break;
        case TIME_BACKWARD:
          // Because the periods exclude each other at most one of these blocks fires; with neither
          // period chosen, TBW does nothing here.
          if (_isWarmupGroupPeriod)
          {
            _isRunningTimeStarted = true;
            SetCurrentClock(ClockType.WarmupGroup);
            AppLog.TraceMessage("Fire Start Warm-up Group");
            _stateMachine.Fire(Actions.StartWarmupGroup, new StateMachineEventArgs(TimeEntry.Types.Warmup, Cache.GetSelectedStartListOrderId()));
          }

          if (_isIceResurfacingPeriod)
          {
            _isRunningTimeStarted = true;
            SetCurrentClock(ClockType.IceResurfacing);
            AppLog.TraceMessage("Fire Start Ice Resurfacing");
            _stateMachine.Fire(Actions.StartIceResurfacing, new StateMachineEventArgs(TimeEntry.Types.IceResurfacing, Cache.GetSelectedStartListOrderId()));
          }

          break;
        case TIME_CLEAR:
        case TIME_STOP:
          // A stop or clear before TBW has started the timer is ignored, leaving the period
          // selected.
          if (_isWarmupGroupPeriod && _isRunningTimeStarted)
          {
            _isWarmupGroupPeriod = false;
            _isRunningTimeStarted = false;
            AppLog.TraceMessage("Fire Stop Warm-up Group");
            _stateMachine.Fire(Actions.NextSkater, new StateMachineEventArgs());
          }

          if (_isIceResurfacingPeriod && _isRunningTimeStarted)
          {
            _isIceResurfacingPeriod = false;
            _isRunningTimeStarted = false;
            AppLog.TraceMessage("Fire Stop Ice Resurfacing");
            _stateMachine.Fire(Actions.NextSkater, new StateMachineEventArgs());
          }

          break;
      }
    }

    /// <summary>
    /// Publishes a clock event for the clock chosen by GetCurrentClockType, or nothing if none is
    /// chosen.
    /// </summary>
    private void TriggerTime(OsisSegmentRunning root)
    {
      ClockType? currentClockType = GetCurrentClockType();

      if (currentClockType == null)
      {
        return;
      }

      // Dots become colons, so "1.30" is shown as "1:30"; an empty or blank stored time is shown
      // as "0:00".
      string laufuhr = _runningTime.Trim().Length > 0 ? _runningTime.Replace(".", ":") : "0:00";
      var time = new ClockInformation
      {
        RunningTime = laufuhr,
        ClockType = (ClockType)currentClockType,
        IsRunning = true
      };

      // TFW and TBW publish a running clock, TPA, TST and TCL a stopped one, and TIM a running
      // tick without logging; other commands publish nothing.
      switch (root.Action?.Command)
      {
        case TIME_FORWARD:
        case TIME_BACKWARD:
          {
            EventAggregator.GetEvent<ClockChanged>().Publish(time);
            AppLog.Info(time.ClockType + " time " + time.RunningTime + " start trigger");
            break;
          }

        case TIME_PAUSE:
        case TIME_STOP:
        case TIME_CLEAR:
          {
            time.IsRunning = false;
            EventAggregator.GetEvent<ClockChanged>().Publish(time);
            AppLog.Info(time.ClockType + " time " + time.RunningTime + " stop trigger");
            break;
          }

        case RUNNING_TIME:
          {
            EventAggregator.GetEvent<ClockChanged>().Publish(time);
            break;
          }
      }
    }
  }
}
