/*
 * Holds the timing settings of one Segment. These are durations for performances, warmup groups,
 * introductions, judging, ice resurfacing and the victory ceremony; calculation modes for ice
 * resurfacing, warmup groups and participant limits; a fixed-start switch; and an optional
 * EndTime. The timetable slots sit in Times as TimeEntry items.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using System;
using System.Collections.Generic;

namespace MelbeVex.Infrastructure.DomainModel.TimeSchedule
{
	public class SegmentSchedule : DomainObject<int>
	{
		public virtual TimeSpan Duration { get; set; }

		public virtual DateTime? EndTime { get; set; }

		public virtual TimeSpan ExtraTime { get; set; }

		public virtual TimeSpan FirstSkaterInWarmupGroup { get; set; }

		public virtual TimeSpan IceResurfacing { get; set; }

		public virtual SegmentScheduleCalculationMode IceResurfacingCalcMode { get; set; }

		public virtual TimeSpan IntroductionPerformance { get; set; }

		public virtual TimeSpan IntroductionWarmupGroup { get; set; }

		public virtual bool IsStartTimeFixed { get; set; }

		public virtual bool JudgingDuringWarmupGroup { get; set; }

		public virtual TimeSpan JudgingFirst { get; set; }

		public virtual TimeSpan JudgingLast { get; set; }

		public virtual SegmentScheduleCalculationMode MaxParticipantCalcMode { get; set; }

		public virtual int MaxParticipants { get; set; }

		public virtual TimeSpan Performance { get; set; }

		public virtual Segment Segment { get; set; }

		public virtual int StartExtraTimeFromWarmupGroup { get; set; }

		/// <summary>
		/// No initializer: Times is null until assigned, unlike the two dictionaries below.
		/// </summary>
		public virtual IList<TimeEntry> Times { get; set; }

		public virtual TimeSpan VictoryCeremony { get; set; }

		public virtual TimeSpan WarmupGroup { get; set; }

		public virtual SegmentScheduleCalculationMode WarmupGroupCalcMode { get; set; }

		/// <summary>
		/// Starts empty, as does WarmupGroups, so entries can be added without a null check.
		/// </summary>
		public virtual IDictionary<int, TimeSpan> IceResurfacings { get; set; } = new Dictionary<int, TimeSpan>();

		public virtual IDictionary<int, int> WarmupGroups { get; set; } = new Dictionary<int, int>();

		public SegmentSchedule(Segment segment)
		{
			Segment = segment;
		}

		public SegmentSchedule()
		{
		}
	}
}
