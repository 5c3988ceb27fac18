/*
 * Editable schedule settings for one segment, which takes its identity from Identifier. They
 * include nullable start and end times, TimeSpan durations for each phase, calculation modes,
 * warmup groups, ice resurfacings and per-result time entry flags. Every property is virtual, so
 * derived types such as the full segment schedule can override them.
 */
using System;
using System.Collections.Generic;
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;

namespace ServiceContracts.TimeSchedule
{
    public class SaveSegmentScheduleDto : Identifier
    {
        /// <summary>
        /// Null when no start or end time is given.
        /// </summary>
        public virtual DateTime? StartTime { get; set; }
        public virtual DateTime? EndTime { get; set; }
        public virtual TimeSpan WarmupGroup { get; set; }
        public virtual TimeSpan IceResurfacing { get; set; }
        public virtual IList<IceResurfacingDto> IceResurfacings { get; set; }
        public virtual TimeSpan JudgingFirst { get; set; }
        public virtual TimeSpan JudgingLast { get; set; }
        public virtual TimeSpan IntroductionWarmupGroup { get; set; }
        public virtual TimeSpan FirstSkaterInWarmupGroup { get; set; }
        public virtual bool JudgingDuringWarmupGroup { get; set; }
        public virtual TimeSpan IntroductionPerformance { get; set; }
        public virtual TimeSpan Performance { get; set; }
        public virtual TimeSpan ExtraTime { get; set; }
        public virtual SegmentScheduleCalculationModeDto WarmupGroupCalcMode { get; set; }
        public virtual SegmentScheduleCalculationModeDto IceResurfacingCalcMode { get; set; }
        public virtual bool IsStartTimeFixed { get; set; }
        public virtual int MaxParticipants { get; set; }
        public virtual SegmentScheduleCalculationModeDto MaxParticipantCalcMode { get; set; }
        public virtual int StartExtraTimeFromWarmupGroup { get; set; }
        public virtual IList<WarmupGroupDto> WarmupGroups { get; set; }
        public virtual IList<SaveTimeEntryDto> TimeEntries { get; set; }
        public virtual ScheduleStatusDto SegmentStatus { get; set; }
        public virtual ResultStatusDto ResultStatus { get; set; }
        public virtual TimeSpan VictoryCeremony { get; set; }
    }
}
