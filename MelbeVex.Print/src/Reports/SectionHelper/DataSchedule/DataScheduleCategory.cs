/*
 * Builds the schedule rows for a category's event in one of two ways. If the event is not a team
 * event, or is a Trophy_of_Nations event, it writes one row per segment of this category, in the
 * category's own segment order, each with a result system code. Other team events instead list the
 * segments of every category in the event, sorted by start time, each labelled with its category,
 * and with no result code. Both paths take the location from the competition setting's rink name.
 * ResultSystemCode must be set before the per-category path runs.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataSchedule
{
    [OrisCode(PrintTable.ocQuSchedule)]
    public class DataScheduleCategory : IDataScheduleSectionCreator
    {
        private readonly Category _category;

        public IResultSystemCode ResultSystemCode { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public DataScheduleCategory(Category category)
        {
            _category = category;
        }

        public IList<dataSchedule> CreateScheduleFrom()
        {
            var isTeams = _category.ParentEvent.CompetitionSetting.CompetitionType == CompetitionType.Trophy_of_Nations;
            // Trophy_of_Nations counts as a team competition but still takes the per-category
            // path, so its rows carry RSC_Code and plain segment names.
            if (!_category.ParentEvent.IsTeamCompetition || isTeams)
            {
                IList<dataSchedule> resultList = GetScheduleNonTeam();
                return resultList;
            }
            return GetScheduleTeam();
        }

        /// <summary>
        /// Joins the category and segment names, so category "Men" and segment "Free" give "Men -
        /// Free".
        /// </summary>
        private static string GetEventName(Segment segment)
        {
            return segment.ParentCategory.Name + " - " + segment.Name;
        }

        private List<dataSchedule> GetScheduleNonTeam()
        {
            var events = new List<dataSchedule>();

            foreach (Segment segment in _category.Segments)
            {
                // A segment without a start time gets a null Date, and the interpolated StartTime
                // becomes an empty string. "H:mm" gives 24-hour times without a leading zero on
                // the hour, such as 9:05 or 14:30.
                var evnt = new dataSchedule
                {
                    Location = _category.ParentEvent.CompetitionSetting.RinkName,
                    Date = segment.StartTime?.ToPrintDate(),
                    StartTime = $"{segment.StartTime:H:mm}",
                    Event = segment.Name,
                    RSC_Code = ResultSystemCode.GetFrom(segment, false)
                };
                events.Add(evnt);
            }
            return events;
        }

        private IList<dataSchedule> GetScheduleTeam()
        {
            // OrderBy on the nullable start time puts segments without a time first. It is a
            // stable sort, so segments with equal times keep their category-then-segment order.
            var orderedSegments = _category.ParentEvent.Categories.SelectMany(x => x.Segments).OrderBy(x => x.StartTime);

            var events = new List<dataSchedule>();

            foreach (Segment segment in orderedSegments)
            {
                var evnt = new dataSchedule
                {
                    Location = _category.ParentEvent.CompetitionSetting.RinkName,
                    Date = segment.StartTime?.ToPrintDate(),
                    StartTime = $"{segment.StartTime:H:mm}",
                    Event = GetEventName(segment),
                };
                events.Add(evnt);
            }
            return events;
        }
    }
}
