/*
 * Core segment record: an int Id and an external string id, name and short names, parent category
 * id, first, last, medal and pattern-dance flags, plus result, schedule and segment type
 * descriptors.
 */
namespace ServiceContracts.Events.Segments
{
    public class SegmentDto
    {
        public virtual string ExternalSegmentId { get; set; }
        /// <summary>
        /// All properties here are virtual, which lets derived types such as SegmentDetailDto
        /// override any of them.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual bool IsFirstSegment { get; set; }
        public virtual bool IsLastSegment { get; set; }
        public virtual bool IsMedalSegment { get; set; }
        public virtual bool IsPatternDance { get; set; }
        public virtual string Name { get; set; }
        public virtual int ParentCategoryId { get; set; }
        public virtual string PreviousShortName { get; set; }
        public virtual ResultStatusDto ResultStatus { get; set; }

        /// <summary>
        /// Indicator that the rink property is expected to be set
        /// </summary>
        public virtual int? RinkId { get; set; }

        public virtual ScheduleStatusDto SegmentStatus { get; set; }

        public virtual SegmentTypeDto SegmentType { get; set; }
        public virtual string ShortName { get; set; }
    }
}
