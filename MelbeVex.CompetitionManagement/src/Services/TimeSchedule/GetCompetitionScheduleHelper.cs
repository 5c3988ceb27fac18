using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using ServiceContracts.TimeSchedule;

namespace MelbeVex.CompetitionManagement.Services.TimeSchedule
{
    /// <summary>
    /// Helper to build the time schedule of a competition
    /// </summary>
    public class GetCompetitionScheduleHelper : ICompetitionSchedule
    {
        /// <summary>
        /// Mapper to convert Domain objects to Data Transfer Objects
        /// </summary>
        public IMapper Mapper { get; set; }

        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        /// <summary>
        /// Create CompetitionSchedule from the segments in the competition.
        /// </summary>
        /// <param name="competition">The CompetitionEvent</param>
        /// <returns>The segment schedules ordered by start time</returns>
        public GetTimeScheduleForCompetitionResponse CreateTimeSchedule(Infrastructure.DomainModel.Competition.CompetitionEvent competition)
        {
            GetTimeScheduleForCompetitionResponse response = new GetTimeScheduleForCompetitionResponse();

            var segmentSchedulesUnordered = new List<SegmentScheduleDto>();
            var segments =
                    competition.CompetitionSetting.GetAllSegments();

            // One calculator is reused for all segments and returned to the factory after the
            // loop.
            var segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            foreach (var segment in segments)
            {
                // Segments without a stored schedule, and null entries, are left out of the
                // result.
                if (segment?.SegmentSchedule is not null)
                {
                    var segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
                    var segmentScheduleDto = Mapper.Map<SegmentScheduleDto>(segmentSchedule);
                    // Set after mapping because the flag comes from the parent event, not from the
                    // schedule.
                    segmentScheduleDto.IsTeamCompetition = segment.ParentCategory.ParentEvent.IsTeamCompetition;
                    segmentSchedulesUnordered.Add(segmentScheduleDto);
                }
            }
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

            // Schedules without a start time sort as zero ticks, so they come first.
            response.SegmentSchedules = segmentSchedulesUnordered.OrderBy(dto => dto.StartTime.GetValueOrDefault(default).Ticks).ToList();
            return response;
        }
    }
}
