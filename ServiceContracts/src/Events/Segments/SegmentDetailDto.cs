/*
 * Full segment record extending SegmentDto with judge count, qualification count and criteria,
 * session, sort order and start time, dance data, validation year, verification name and segment
 * parameters. Every added property is virtual like the base ones, so derived types can override
 * them.
 */
using ServiceContracts.Events.Segments.Parameter;
using System;
using System.Collections.Generic;

namespace ServiceContracts.Events.Segments
{
    public class SegmentDetailDto : SegmentDto
    {
        public virtual int DanceId { get; set; }
        public virtual IList<DanceDto> Dances { get; set; }
        public virtual int NumberOfJudges { get; set; }
        public virtual int NumberQualified { get; set; }
        public virtual QualificationCriteriaDto QualificationCriteria { get; set; }
        public virtual SegmentParameterDto SegmentParameter { get; set; }
        public virtual int SessionNumber { get; set; }
        public virtual int SortOrder { get; set; }
        public virtual DateTime StartTime { get; set; }
        public virtual ValidationYear ValidationYear { get; set; }
        public virtual string VerificationName { get; set; }
    }
}
