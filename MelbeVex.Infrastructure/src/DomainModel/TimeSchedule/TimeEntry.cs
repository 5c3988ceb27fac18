/*
 * One slot in a segment timetable, holding its start and end, the kind of slot, its start number,
 * its warmup group and ice resurfacing numbers, and a CompetitorResult. Unlike the other types
 * here, it is a plain class with non-virtual properties.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using System;

namespace MelbeVex.Infrastructure.DomainModel.TimeSchedule
{
	public class TimeEntry
	{
		public TimeEntry()
		{
		}

		public CompetitorResult CompetitorResult { get; set; }

		public DateTime End { get; set; }

		public int IceResurfacing { get; set; }

		public bool JudgingDuringWarmup { get; set; }

		public PositionTypeInWarmupGroup PositionInWarmupGroup { get; set; }

		public DateTime Start { get; set; }

		public int StartNumber { get; set; }

		public Types Type { get; set; }

		public int WarmupGroup { get; set; }

		/// <summary>
		/// Flags enum: First | Last gives 3, for a slot that is both first and last.
		/// </summary>
		[Flags]
		public enum PositionTypeInWarmupGroup
		{
			None = 0,
			First = 1,
			Last = 2
		}

		public enum Types
		{
			Competitor = 0,
			Warmup = 1,
			IceResurfacing = 2
		}
	}
}
