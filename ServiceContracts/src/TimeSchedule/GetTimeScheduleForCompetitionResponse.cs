/*
 * Response carrying a list of segment schedules for one competition.
 */
using System.Collections.Generic;


namespace ServiceContracts.TimeSchedule
{
    public class GetTimeScheduleForCompetitionResponse : Response
    {
        public List<SegmentScheduleDto> SegmentSchedules { get; set; }
    }
}
