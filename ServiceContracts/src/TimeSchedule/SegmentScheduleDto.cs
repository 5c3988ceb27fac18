/*
 * Extends the save form with descriptive data: segment id, session number, category type, name and
 * level, a team flag, total duration and a list of time entries that carry display details.
 */
using System;
using System.Collections.Generic;
using ServiceContracts.Events.Categories;

namespace ServiceContracts.TimeSchedule
{
    public class SegmentScheduleDto : SaveSegmentScheduleDto
    {
        public virtual int SegmentId { get; set; }
        public virtual int SessionNumber { get; set; }
        public virtual CategoryTypeDto CategoryType { get; set; }
        public virtual string SegmentName { get; set; }
        public virtual string CategoryName { get; set; }
        public virtual Level CategoryLevel { get; set; }
        public virtual bool IsTeamCompetition { get; set; }
        public virtual TimeSpan Duration { get; set; }
        public virtual IList<TimeEntryDto> Times { get; set; }
    }
}
