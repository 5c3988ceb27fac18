/*
 * Builds and times the running order of a skating segment: warmup groups, competitor slots, ice
 * resurfacings, and their start and end times, plus the segment's total duration and end or start
 * time. CreateTimeSchedule first gathers rankings of the previous segment or the team
 * qualification. Those rankings feed the participant count. It then either recalculates the
 * segment's existing SegmentSchedule or maps a default one from the segment rule, and both paths
 * end in UpdateSegmentSchedule. All intermediate state lives in instance fields that every call
 * overwrites, so one instance must not compute two schedules at the same time.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;

namespace MelbeVex.Calculation.Calculator.TimeSchedule
{
  /// <summary>
  /// Holds the state of the schedule being built in fields, so the private helpers share it instead
  /// of passing it along. The public overloads are the only entry points that set it up.
  /// </summary>
  public class SegmentScheduleCalc : ISegmentScheduleCalc
  {
    /// <summary>
    /// Copy of the segment's results not yet placed in a competitor entry. Placed results are
    /// removed from it, and once it is empty CreateTimeEntries stops adding further warmup groups.
    /// </summary>
    private IList<CompetitorResult> _competitorResultsTemp;
    /// <summary>
    /// Running clock cursor that each timed entry advances. It stays default when the segment has
    /// no start time, and entries then get no Start or End.
    /// </summary>
    private DateTime _current;
    private Segment _segment;
    private SegmentSchedule _segmentSchedule;
    /// <summary>
    /// Set only by the two-argument overload. The one-argument overload keeps whatever value an
    /// earlier call left here.
    /// </summary>
    private bool _setNoTimesCalculatedFlag;
    /// <summary>
    /// Next start number to look up. UpdateSegmentSchedule resets it to 1, and missing start
    /// numbers are skipped but still consumed.
    /// </summary>
    private int _startNumber;
    /// <summary>
    /// True when the segment has no Active result. Every slot then gets an entry, even with a null
    /// result, and the early stop in CreateTimeEntries is disabled.
    /// </summary>
    private bool _allEntries = true;
    /// <summary>
    /// Ranks of the previous segment for individual events, and team qualification ranks for team
    /// events. Both stay empty unless CreateTimeSchedule computes them, and
    /// GetMaxParticipantsFromEntries reads them.
    /// </summary>
    private IEnumerable<SegmentRank> _previousSegmentRanks = new List<SegmentRank>();
    private IEnumerable<TeamRank> _teamRanks = new List<TeamRank>();
    public IMapper Mapper { get; set; }
    public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }
    public ISegmentRuleFactory SegmentRuleFactory { get; set; }
    public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }
    public IWarmupGroupCalcFactory WarmupGroupCalcFactory { get; set; }

    public SegmentSchedule CreateTimeSchedule(Segment segment)
    {
      _segment = segment;
      _segmentSchedule = segment?.SegmentSchedule;
      _competitorResultsTemp = segment?.CompetitorResults.ToList();
      // Counts Active results. For example, 0 active of 12 results gives true, so all slots are
      // listed, while 3 active gives false.
      _allEntries = segment?.CompetitorResults.Count(result => result?.Status == PerformanceStatus.Active) <= 0;

      // Must run before the participant counts, because it can set NoTimesCalculated, which later
      // removes results from timing and counting.
      SetCompetitorResultTimesFlag();

      CompetitionEvent parentEvent = _segment.ParentCategory.ParentEvent;

      if (parentEvent.IsTeamCompetition)
      {
        // Until every qualification segment of the team event is finished, no team ranks exist, so
        // the schedule is built with an empty rank list.
        if (!parentEvent.AllQualificationSegmentsInTeamEventFinished())
        {
          return _segmentSchedule != null ? UpdateSegmentSchedule() : GetDefaultSegmentSchedule();
        }

        // Team ranks must be in place before UpdateSegmentSchedule or GetDefaultSegmentSchedule,
        // because both count participants through them.
        ITeamRankingCalc teamRankingCalc = TeamRankingCalcFactory.Create(_segment);
        _teamRanks = teamRankingCalc.CalculateQualification();
        TeamRankingCalcFactory.Dispose(teamRankingCalc);
      }
      else
      {
        Segment previousSegment = GetPreviousSegment();

        if (previousSegment != null)
        {
          ISegmentRankingCalc segmentRankingCalc = SegmentRankingCalcFactory.Create();
          _previousSegmentRanks = segmentRankingCalc.CalculateRank(previousSegment, "Time Schedule previous Segment");
          SegmentRankingCalcFactory.Dispose(segmentRankingCalc);
        }
      }

      // An existing schedule keeps its manual settings and is only recalculated. Without one, a
      // default schedule is built from the segment rule.
      return _segmentSchedule != null ? UpdateSegmentSchedule() : GetDefaultSegmentSchedule();
    }

    public SegmentSchedule CreateTimeSchedule(Segment segment, bool setNoTimesCalculatedFlag)
    {
      _setNoTimesCalculatedFlag = setNoTimesCalculatedFlag;

      return CreateTimeSchedule(segment);
    }

    /// <summary>
    /// Extra time starts at the configured group. For example, with 3, groups 3, 4 and later get
    /// it, and 0 or less disables it.
    /// </summary>
    private bool CanAddExtraTime(int numberOfGroup)
    {
      return numberOfGroup >= _segmentSchedule.StartExtraTimeFromWarmupGroup && _segmentSchedule.StartExtraTimeFromWarmupGroup > 0;
    }

    /// <summary>
    /// Judging of a group's last skater may overlap the next warmup only when no ice resurfacing
    /// follows that group and it is not the final group. With an empty group map, the last key
    /// reads as 0.
    /// </summary>
    private bool CanSubtractJudgingTime(int numberOfWarmupGroup, bool isLastInWarmupGroup)
    {
      bool containsNumberOfWarmupGroup = _segmentSchedule.IceResurfacings.ContainsKey(numberOfWarmupGroup);
      bool isEndOfWarmup = _segmentSchedule.WarmupGroups.LastOrDefault().Key.Equals(numberOfWarmupGroup);

      return !containsNumberOfWarmupGroup && !isEndOfWarmup && isLastInWarmupGroup;
    }

    /// <summary>
    /// A missing result still consumes its start number, so the slot is skipped and the following
    /// start number is tried next. A found result is taken off the pending list.
    /// </summary>
    private bool CheckCompetitorResult(CompetitorResult competitorResult)
    {
      if (competitorResult == null)
      {
        _startNumber++;
        return false;
      }

      _competitorResultsTemp.Remove(competitorResult);

      return true;
    }

    private bool CheckIrmBeforeSegmentStarts(CompetitorResult competitorResult)
    {
      return CheckMaxParticipantMode(competitorResult) && CheckTimesFlag(competitorResult);
    }

    /// <summary>
    /// Auto mode marks skaters with an IRM, and Manual mode keeps skaters already flagged as
    /// untimed.
    /// </summary>
    private bool CheckMaxParticipantMode(CompetitorResult competitorResult)
    {
      bool irmModeAllow = _segmentSchedule.MaxParticipantCalcMode == SegmentScheduleCalculationMode.Auto && competitorResult?.HasIrm() == true;
      bool manualModeAllow = _segmentSchedule.MaxParticipantCalcMode == SegmentScheduleCalculationMode.Manual && competitorResult?.NoTimesCalculated == true;

      return irmModeAllow || manualModeAllow;
    }

    /// <summary>
    /// With the flag set this returns true, so the mode check alone decides. Otherwise only results
    /// already flagged as untimed pass.
    /// </summary>
    private bool CheckTimesFlag(CompetitorResult competitorResult)
    {
      if (!_setNoTimesCalculatedFlag)
      {
        return !_setNoTimesCalculatedFlag && competitorResult != null && competitorResult.NoTimesCalculated;
      }

      return true;
    }

    /// <summary>
    /// Builds one group's competitor entries in three passes: it picks results by start number,
    /// marks the first and last positions, and then lays times along _current. competitorsCount is
    /// the number of competitor entries already scheduled, which is the base index for the judging
    /// increment.
    /// </summary>
    private IEnumerable<TimeEntry> CreateCompetitorEntries(int competitorsInGroup, int numberOfGroup, int numberIceResurfacing, int competitorsCount, bool isLastGroup)
    {
      int competitorInGroup = 0;
      List<TimeEntry> list = new();

      for (int i = 0; i < competitorsInGroup; i++)
      {
        CompetitorResult competitorResult = FindCompetitorResult(_startNumber);

        // When active results exist, slots without a matching start number are dropped, so a group
        // of 6 with start number 4 missing yields 5 entries.
        if (_allEntries || CheckCompetitorResult(competitorResult))
        {
          TimeEntry timeEntry = new()
          {
            Type = TimeEntry.Types.Competitor,
            WarmupGroup = numberOfGroup,
            IceResurfacing = numberIceResurfacing,
            StartNumber = _startNumber++,
            CompetitorResult = competitorResult
          };

          list.Add(timeEntry);
        }
      }

      // A group with a single entry gets both First and Last.
      for (int i = 0; i < list.Count; i++)
      {
        if (i == 0)
        {
          list[i].PositionInWarmupGroup |= TimeEntry.PositionTypeInWarmupGroup.First;
        }

        if (i == list.Count - 1)
        {
          list[i].PositionInWarmupGroup |= TimeEntry.PositionTypeInWarmupGroup.Last;
        }
      }

      // Only the last Active entry of a non-final group is marked for judging during the next
      // warmup. Entries with a null result never qualify.
      for (int i = list.Count - 1; i >= 0; i--)
      {
        TimeEntry timeEntry = list[i];

        if (!(timeEntry.CompetitorResult?.Status != PerformanceStatus.Active || isLastGroup))
        {
          timeEntry.JudgingDuringWarmup = true;
          break;
        }
      }

      int timeEntryCount = competitorsCount;

      for (int i = 0; i < list.Count; i++)
      {
        TimeEntry timeEntry = list[i];

        if (_current != default)
        {
          // Untimed skaters occupy no time, so they get a zero-length slot at the cursor and are
          // counted so the first timed skater can be found.
          if (timeEntry.CompetitorResult?.NoTimesCalculated == true)
          {
            competitorInGroup++;

            timeEntry.Start = _current;
            timeEntry.End = _current;
          }
          else
          {
            TimeSpan timeSpan = GetDurationWarmupGroup();

            // The first timed skater after any untimed ones gets the FirstSkaterInWarmupGroup lead
            // time, but only when warmups have a duration.
            if (i == competitorInGroup && timeSpan.TotalSeconds > 0)
            {
              _current = _current.Add(_segmentSchedule.FirstSkaterInWarmupGroup);
            }

            timeEntry.Start = _current;
            _current = _current.Add(_segmentSchedule.Performance + _segmentSchedule.IntroductionPerformance);
            // Judging grows linearly across the running order. For example, with JudgingFirst 60s,
            // JudgingLast 120s and 10 timed skaters, the fifth (index 4) gets 60 + 6×4 = 84s.
            TimeSpan timeSpanBeforeJudgingSubtract = _segmentSchedule.JudgingFirst + JudgingIncrement(timeEntryCount);
            bool subtractJudgingTime = false;

            if (_segmentSchedule.JudgingDuringWarmupGroup)
            {
              subtractJudgingTime = CanSubtractJudgingTime(numberOfGroup, timeEntry.PositionInWarmupGroup.HasFlag(TimeEntry.PositionTypeInWarmupGroup.Last));
            }

            _current = _current.Add(timeSpanBeforeJudgingSubtract);

            if (CanAddExtraTime(numberOfGroup))
            {
              _current = _current.Add(_segmentSchedule.ExtraTime);
            }

            timeEntry.End = _current;

            // End keeps the full judging, but the cursor steps back so the next warmup overlaps
            // it. Index+1 matches the cumulative count that GetJudgementDuration subtracts.
            if (subtractJudgingTime)
            {
              timeSpanBeforeJudgingSubtract = _segmentSchedule.JudgingFirst + JudgingIncrement(timeEntryCount + 1);
              _current = _current.Subtract(timeSpanBeforeJudgingSubtract);
            }
          }
        }

        timeEntryCount++;
      }

      return list;
    }

    /// <summary>
    /// Returns an empty list when no resurfacing follows this group. Otherwise it adds one entry
    /// whose length comes from the group's configured duration.
    /// </summary>
    private IEnumerable<TimeEntry> CreateIceResurfacingEntry(int numberOfGroup, int numberOfIceResurfacing)
    {
      List<TimeEntry> timeEntries = new List<TimeEntry>();

      if (!_segmentSchedule.IceResurfacings.ContainsKey(numberOfGroup))
      {
        return timeEntries;
      }

      TimeEntry timeEntry = new TimeEntry
      {
        Type = TimeEntry.Types.IceResurfacing,
        WarmupGroup = numberOfGroup,
        IceResurfacing = numberOfIceResurfacing
      };

      if (_current != default)
      {
        timeEntry.Start = _current;
        _current = _current.Add(_segmentSchedule.IceResurfacings[numberOfGroup]);
        timeEntry.End = _current;
      }

      timeEntries.Add(timeEntry);

      return timeEntries;
    }

    /// <summary>
    /// Walks the warmup groups in dictionary enumeration order, emitting warmup, competitors and
    /// optional resurfacing for each. The cursor starts at the segment start time, or default when
    /// none is set.
    /// </summary>
    private List<TimeEntry> CreateTimeEntries()
    {
      List<TimeEntry> list = new List<TimeEntry>();

      _current = _segment.StartTime.GetValueOrDefault();
      int numberOfIceResurfacings = 0;

      foreach (KeyValuePair<int, int> warmupGroup in _segmentSchedule.WarmupGroups)
      {
        int numberOfCompetitors = warmupGroup.Value;
        TimeSpan durationWarmupGroup = GetDurationWarmupGroup();

        if (durationWarmupGroup.TotalSeconds > 0)
        {
          TimeEntry timeEntry = new TimeEntry
          {
            Type = TimeEntry.Types.Warmup,
            WarmupGroup = warmupGroup.Key,
            IceResurfacing = numberOfIceResurfacings,
          };

          if (_current != default)
          {
            timeEntry.Start = _current;
            _current = _current.Add(durationWarmupGroup);
            timeEntry.End = _current;
          }

          list.Add(timeEntry);
        }

        // Counts competitor entries from earlier groups so judging increments continue across
        // groups rather than restarting.
        int competitorsCount = list.Count(entry => entry.Type == TimeEntry.Types.Competitor);

        list.AddRange(CreateCompetitorEntries(numberOfCompetitors, warmupGroup.Key, numberOfIceResurfacings, competitorsCount, _segmentSchedule.WarmupGroups.LastOrDefault().Key == warmupGroup.Key));

        if (_segmentSchedule.IceResurfacings.ContainsKey(warmupGroup.Key))
        {
          // Later groups carry how many resurfacings precede them. With resurfacings after groups
          // 2 and 4, entries after group 2 get 1 and after group 4 get 2.
          numberOfIceResurfacings = _segmentSchedule.IceResurfacings.Keys.ToList().IndexOf(warmupGroup.Key) + 1;
        }

        list.AddRange(CreateIceResurfacingEntry(warmupGroup.Key, numberOfIceResurfacings));

        // Once all pending results are placed, the remaining groups are dropped. When no result is
        // active, every group is emitted.
        if (!(_allEntries || _competitorResultsTemp.Count > 0))
        {
          break;
        }
      }

      return list;
    }

    private CompetitorResult FindCompetitorResult(int startNumber)
    {
      // Returns the first result with that start number, or null.
      return _segment?.CompetitorResults.FirstOrDefault(result => result.StartNumber == startNumber);
    }

    /// <summary>
    /// Schedules a resurfacing after every second group, or every group for synchronized skating,
    /// and never after the last. For example, 5 groups give keys 2 and 4, 4 groups give key 2, and
    /// 3 synchronized groups give keys 1 and 2.
    /// </summary>
    private IDictionary<int, TimeSpan> GetDefaultIceResurfacings(TimeSpan duration)
    {
      Dictionary<int, TimeSpan> dictionary = new Dictionary<int, TimeSpan>();
      int count = _segmentSchedule.WarmupGroups.Count;

      if (count <= 0)
      {
        return dictionary;
      }

      int groupsPerIceResurfacing = 2;

      if (_segment.ParentCategory.Type == Category.Types.SynchronizedSkating)
      {
        groupsPerIceResurfacing = 1;
      }

      for (int i = 1; i <= (count - 1) / groupsPerIceResurfacing; i++)
      {
        dictionary.Add(i * groupsPerIceResurfacing, duration);
      }

      return dictionary;
    }

    private SegmentSchedule GetDefaultSegmentSchedule()
    {
      ISegmentRule segmentRuleBySegment = SegmentRuleFactory.FindRuleFrom(_segment);

      // The mapping copies the rule's timings. Participant count, groups and resurfacings are then
      // filled in, and UpdateSegmentSchedule recalculates them again according to the mapped
      // calculation modes.
      _segmentSchedule = Mapper.Map<SegmentSchedule>(segmentRuleBySegment);
      _segmentSchedule.MaxParticipants = GetMaxParticipants();

      // Group sizes also count competitors that already hold a start number, while MaxParticipants
      // above does not.
      int maxParticipants = GetMaxParticipants(checkStartNumber: true);

      _segmentSchedule.WarmupGroups = GetDefaultWarmupGroups(maxParticipants);
      _segmentSchedule.IceResurfacings = GetDefaultIceResurfacings(segmentRuleBySegment.IceResurfacing.GetValueOrDefault());

      SegmentRuleFactory.Dispose(segmentRuleBySegment);

      _segmentSchedule.Segment = _segment;
      _segmentSchedule.IsStartTimeFixed = true;

      return UpdateSegmentSchedule();
    }

    /// <summary>
    /// Turns the calculator's sizes into 1-based group numbers. For example, [6, 6, 5] becomes
    /// {1:6, 2:6, 3:5}.
    /// </summary>
    private IDictionary<int, int> GetDefaultWarmupGroups(int maxParticipants)
    {
      IWarmupGroupCalc warmupGroupCalc = WarmupGroupCalcFactory.Create();
      int[] groupSizes = warmupGroupCalc.CreateWarmupGroupsFor(maxParticipants, _segment);
      WarmupGroupCalcFactory.Dispose(warmupGroupCalc);

      Dictionary<int, int> dictionary = new Dictionary<int, int>();

      for (int i = 1; i <= groupSizes.Length; i++)
      {
        dictionary.Add(i, groupSizes[i - 1]);
      }

      return dictionary;
    }

    /// <summary>
    /// Placeholder competitors for an entry without participating competitors. Singles and couples
    /// in a team competition count as two, and everything else as one.
    /// </summary>
    private static IList<Competitor> GetDummyCompetitors(CompetitionSetting competitionSetting, Category category)
    {
      if (category.Type == Category.Types.Couple ||
          category.Type == Category.Types.Single)
      {
        if (competitionSetting.CompetitionType == CompetitionType.Team)
        {
          return new List<Competitor>()
          {
            null, null
          };
        }
      }

      return new List<Competitor>()
      {
        null
      };
    }

    /// <summary>
    /// Sums every component in seconds. It reads Times through GetExtraTimeDuration, so
    /// CreateTimeEntries must have run first.
    /// </summary>
    private TimeSpan GetDuration()
    {
      double warmupGroupsDuration = GetWarmupGroupsDuration();
      double firstSkiterAfterWarmupGroup = GetFirstSkaterAfterWarmupGroup();
      double iceResurfacingsDuration = GetIceResurfacingsDuration();
      double skaterGoesOnIceDuration = GetSkaterGoesOnIceDuration();
      double skaterPerformanceDuration = GetSkaterPerformanceDuration();
      double judgementDuration = GetJudgementDuration();
      double victoryCeremonyDuration = GetVictoryCeremonyDuration();
      double extraTimeDuration = GetExtraTimeDuration();

      return TimeSpan.FromSeconds(warmupGroupsDuration + iceResurfacingsDuration + skaterPerformanceDuration + judgementDuration + skaterGoesOnIceDuration + victoryCeremonyDuration + firstSkiterAfterWarmupGroup + extraTimeDuration);
    }

    private TimeSpan GetDurationWarmupGroup()
    {
      return _segmentSchedule.WarmupGroup + _segmentSchedule.IntroductionWarmupGroup;
    }

    /// <summary>
    /// Charges ExtraTime to scheduled skaters not exempted by group or untimed status. For example,
    /// with MaxParticipants 20, extra from group 3 and groups of 6, 12 are exempt and 8×ExtraTime
    /// is added.
    /// </summary>
    private double GetExtraTimeDuration()
    {
      bool manualMode = _segmentSchedule.MaxParticipantCalcMode == SegmentScheduleCalculationMode.Manual;

      IEnumerable<TimeEntry> timeEntries = _segmentSchedule.Times.Where(entry => entry.Type == TimeEntry.Types.Competitor).Take(_segmentSchedule.MaxParticipants).Where(entry => entry.WarmupGroup < _segmentSchedule.StartExtraTimeFromWarmupGroup || entry.CompetitorResult?.NoTimesCalculated == true && manualMode);
      var competitorsWithoutExtraTime = timeEntries.Count();
      var competitorsWithExtraTime = _segmentSchedule.StartExtraTimeFromWarmupGroup > 0 ? _segmentSchedule.MaxParticipants - competitorsWithoutExtraTime : 0;

      if (competitorsWithExtraTime <= 0)
      {
        competitorsWithExtraTime = 0;
      }

      return competitorsWithExtraTime * _segmentSchedule.ExtraTime.TotalSeconds;
    }

    /// <summary>
    /// One lead-in per group, counted only when warmups take time, matching the condition in
    /// CreateCompetitorEntries.
    /// </summary>
    private double GetFirstSkaterAfterWarmupGroup()
    {
      TimeSpan timeSpan = GetDurationWarmupGroup();

      if (timeSpan.TotalSeconds <= 0)
      {
        return 0;
      }

      return _segmentSchedule.WarmupGroups.Count * _segmentSchedule.FirstSkaterInWarmupGroup.TotalSeconds;
    }

    private double GetIceResurfacingsDuration()
    {
      return _segmentSchedule.IceResurfacings.Sum(iceResurfacing => iceResurfacing.Value.TotalSeconds);
    }

    /// <summary>
    /// Adds JudgingFirst plus the linear increment for each timed skater. With overlap enabled, it
    /// then removes the last skater's judging for every group that CanSubtractJudgingTime allows,
    /// using the cumulative group size as the index.
    /// </summary>
    private double GetJudgementDuration()
    {
      int countWithTimes = GetParticipantCountWithTimes();

      double judgingSeconds = 0.0;
      int competitorNumber = 0;

      for (; competitorNumber < countWithTimes; ++competitorNumber)
      {
        judgingSeconds += _segmentSchedule.JudgingFirst.TotalSeconds + JudgingIncrement(competitorNumber).TotalSeconds;
      }

      if (!_segmentSchedule.JudgingDuringWarmupGroup)
      {
        return judgingSeconds;
      }

      competitorNumber = 0;

      foreach (KeyValuePair<int, int> warmupGroup in _segmentSchedule.WarmupGroups)
      {
        competitorNumber += warmupGroup.Value;

        if (CanSubtractJudgingTime(warmupGroup.Key, true))
        {
          judgingSeconds -= _segmentSchedule.JudgingFirst.TotalSeconds + JudgingIncrement(competitorNumber).TotalSeconds;
        }
      }

      return judgingSeconds;
    }

    /// <summary>
    /// Without a previous segment, the entry count stands. With a qualification limit and an
    /// unfinished previous segment, the limit is used instead. For example, NumberQualified 24
    /// gives 24 until that segment finishes.
    /// </summary>
    private int GetMaxParticipants(bool checkStartNumber = false)
    {
      Segment segment = GetPreviousSegment();
      int maxParticipantsFromEntries = GetMaxParticipantsFromEntries(segment, checkStartNumber);

      if (segment == null)
      {
        return maxParticipantsFromEntries;
      }

      CompetitionEvent parentEvent = _segment.ParentCategory.ParentEvent;
      int numberQualifiedForTeams = parentEvent.IsTeamCompetition ? parentEvent.NumberQualifiedForTeams : segment.NumberQualified;

      if (numberQualifiedForTeams <= 0)
      {
        return maxParticipantsFromEntries;
      }

      maxParticipantsFromEntries = segment.IsFinished() ? maxParticipantsFromEntries : numberQualifiedForTeams;

      return maxParticipantsFromEntries;
    }

    /// <summary>
    /// Counts competitors from the category's entries, dropping those eliminated by IRM or by the
    /// previous segment's ranking. In a team event whose qualification is unfinished, it returns
    /// NumberQualifiedForTeams directly when that is positive.
    /// </summary>
    private int GetMaxParticipantsFromEntries(Segment previousSegment, bool checkStartNumber)
    {
      int participantCount = 0;
      Category parentCategory = _segment.ParentCategory;
      CompetitionEvent parentEvent = parentCategory.ParentEvent;
      CompetitionSetting competitionSetting = parentEvent.CompetitionSetting;

      foreach (Entry entry in parentCategory.Entries)
      {
        IList<Competitor> participatingCompetitors = entry.Competitor.GetParticipatingCompetitors(_segment);

        if (participatingCompetitors.Count <= 0)
        {
          participatingCompetitors = GetDummyCompetitors(competitionSetting, parentCategory);
        }

        foreach (Competitor competitor in participatingCompetitors)
        {
          var competitorResult = entry.GetCompetitorResult(_segment, competitor);

          bool isActive = !entry.HasIrm();
          // True only when a result exists and carries the flag, so a null result gives false.
          bool noTimesCalculated = !(competitorResult?.NoTimesCalculated != false);

          // When sizing groups, a result that already has a start number is counted like an
          // untimed one.
          if (checkStartNumber && !noTimesCalculated && competitorResult?.StartNumber > 0)
          {
            noTimesCalculated = true;
          }

          if (parentEvent.IsTeamCompetition)
          {
            isActive = true;

            if (previousSegment != null)
            {
              if (parentEvent.AllQualificationSegmentsInTeamEventFinished())
              {
                TeamRank teamRank = _teamRanks.FirstOrDefault(rank => rank.Team.Id == entry.Competitor.Id);

                if (teamRank != null)
                {
                  // Without a team qualification limit, any active team counts. Otherwise only
                  // finalists count, together with teams marked Advanced or Eliminated.
                  isActive = parentEvent.NumberQualifiedForTeams <= 0 ? teamRank.IsActiveTeam() : teamRank.FinalReached;
                  isActive = isActive || teamRank.EntryStatus == EntryStatus.Advanced || teamRank.EntryStatus == EntryStatus.Eliminated;
                }
              }
              else if (parentEvent.NumberQualifiedForTeams > 0)
              {
                return parentEvent.NumberQualifiedForTeams;
              }
            }
          }
          else if (previousSegment != null)
          {

            SegmentRank segmentRank = _previousSegmentRanks.FirstOrDefault(segmentRank => segmentRank.CompetitorResult.Entry.Id == entry.Id);

            if (segmentRank != null)
            {
              // With a qualification limit, only qualified skaters count. Otherwise pattern-dance
              // to pattern-dance keeps everyone, else only active skaters count.
              isActive = previousSegment.NumberQualified > 0 ? segmentRank.IsInternalQualifiedCompetitor() : previousSegment.IsPatternDanceSegment() && _segment.IsPatternDanceSegment() || segmentRank.IsActiveCompetitor();
            }
          }

          // Because of precedence, this reads isActive && ((competitorResult == null) |
          // noTimesCalculated).
          if (isActive && competitorResult == null | noTimesCalculated)
          {
            participantCount++;
          }
        }
      }

      return participantCount;
    }

    /// <summary>
    /// In Manual mode, untimed results among the first MaxParticipants by start number get no
    /// performance or judging time.
    /// </summary>
    private int GetParticipantCountWithTimes()
    {
      int untimedCount = _segmentSchedule.MaxParticipantCalcMode == SegmentScheduleCalculationMode.Manual ? _segmentSchedule.Segment.CompetitorResults.OrderBy(result => result.StartNumber).Take(_segmentSchedule.MaxParticipants).Count(result => result.NoTimesCalculated) : 0;
      return _segmentSchedule.MaxParticipants - untimedCount;
    }

    private Segment GetPreviousSegment()
    {
      return _segment.ParentCategory.GetPreviousSegment(_segment);
    }

    private double GetSkaterGoesOnIceDuration()
    {
      return (double)GetParticipantCountWithTimes() * _segmentSchedule.IntroductionPerformance.TotalSeconds;
    }

    private double GetSkaterPerformanceDuration()
    {
      return (double)GetParticipantCountWithTimes() * _segmentSchedule.Performance.TotalSeconds;
    }

    private double GetVictoryCeremonyDuration()
    {
      return _segmentSchedule.VictoryCeremony.TotalSeconds;
    }

    private double GetWarmupGroupsDuration()
    {
      return (double)_segmentSchedule.WarmupGroups.Count * GetDurationWarmupGroup().TotalSeconds;
    }

    /// <summary>
    /// Spreads the difference between last and first judging evenly and truncates to whole seconds.
    /// For example, (120s − 60s)/10 = 6s per skater, so index 7 gives 42s. A negative spread or
    /// zero participants yields 0.
    /// </summary>
    private TimeSpan JudgingIncrement(int competitorNumber)
    {
      double secondsPerSkater = _segmentSchedule.JudgingLast.TotalSeconds - _segmentSchedule.JudgingFirst.TotalSeconds;
      int count = GetParticipantCountWithTimes();

      if (count <= 0)
      {
        return TimeSpan.FromSeconds(0);
      }

      secondsPerSkater /= count;

      if (secondsPerSkater < 0.0)
      {
        secondsPerSkater = 0.0;
      }

      return TimeSpan.FromSeconds((int)(secondsPerSkater * competitorNumber));
    }

    /// <summary>
    /// Marks results as untimed before any counting. This happens only when the two-argument
    /// overload requested it.
    /// </summary>
    private void SetCompetitorResultTimesFlag()
    {
      if (!_setNoTimesCalculatedFlag)
      {
        return;
      }

      foreach (CompetitorResult competitorResult in _segment.CompetitorResults)
      {
        if (CheckIrmBeforeSegmentStarts(competitorResult))
        {
          competitorResult.NoTimesCalculated = true;
        }
      }
    }

    /// <summary>
    /// Recomputes whatever is in Auto mode, then the entries, then the duration, and finally
    /// anchors one end of the segment in time.
    /// </summary>
    private SegmentSchedule UpdateSegmentSchedule()
    {
      _startNumber = 1;

      bool calculateMaxParticipants = _segmentSchedule.MaxParticipantCalcMode == SegmentScheduleCalculationMode.Auto;

      if (calculateMaxParticipants)
      {
        _segmentSchedule.MaxParticipants = GetMaxParticipants();
      }

      if (_segmentSchedule.WarmupGroupCalcMode == SegmentScheduleCalculationMode.Auto)
      {
        // In Auto mode, groups are sized with start-numbered competitors included. In Manual mode,
        // the entered participant count is used.
        var maxParticipants = calculateMaxParticipants ? GetMaxParticipants(true) : _segmentSchedule.MaxParticipants;

        _segmentSchedule.WarmupGroups = GetDefaultWarmupGroups(maxParticipants);
      }

      bool calculateIceResurfacings = _segmentSchedule.IceResurfacingCalcMode == SegmentScheduleCalculationMode.Auto;

      ISegmentRule segmentRuleBySegment = SegmentRuleFactory.FindRuleFrom(_segment);

      if (calculateIceResurfacings)
      {
        _segmentSchedule.IceResurfacings = GetDefaultIceResurfacings(_segmentSchedule.IceResurfacing);
      }

      SegmentRuleFactory.Dispose(segmentRuleBySegment);

      // Times must be built before the duration, because GetExtraTimeDuration reads them.
      _segmentSchedule.Times = CreateTimeEntries();
      _segmentSchedule.Duration = GetDuration();

      // A fixed start time sets the end time. Otherwise an existing end time is kept and the start
      // time is moved back by the duration.
      if (_segmentSchedule.IsStartTimeFixed && _segmentSchedule.Segment?.StartTime.HasValue == true)
      {
        _segmentSchedule.EndTime = _segmentSchedule.Segment.StartTime.Value.Add(_segmentSchedule.Duration);
      }
      else if (_segmentSchedule.Segment != null && _segmentSchedule.EndTime.HasValue)
      {
        _segmentSchedule.Segment.StartTime = _segmentSchedule.EndTime.Value.Subtract(_segmentSchedule.Duration);
      }

      return _segmentSchedule;
    }
  }
}
