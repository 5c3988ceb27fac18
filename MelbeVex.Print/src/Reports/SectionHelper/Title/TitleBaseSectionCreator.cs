using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Title
{
    /// <summary>
    /// Base for title section creators; subclasses set the protected fields in their constructors
    /// and CreateTitleSection reads them to fill a single title row.
    /// </summary>
    public class TitleBaseSectionCreator : ITitleSectionCreator
    {
        protected Category Category;
        protected CompetitionEvent CompetitionEvent;
        protected bool EventTitle;
        protected PrintTable OrisCode;
        protected Segment Segment;
        protected bool ShowAfter;
        protected bool ShowTeamAfterXofY;
        #region ITitleSectionCreater Members

        /// <summary>
        /// Always returns a list holding exactly one title. Fields left null by a missing Segment,
        /// Category or event stay null in the row.
        /// </summary>
        public System.Collections.Generic.IList<title> CreateTitleSection()
        {
            // get competition event:
            //      Segment differs to competiton event
            var competitionEvent = Segment == null ? CompetitionEvent : Segment?.ParentCategory?.ParentEvent;

            // get competitinon settings for segment or competition event or category
            var competitionSetting = competitionEvent?.CompetitionSetting;

            // get wether we use FS or teams FS or Cup
            var isTeamSportEvent = competitionSetting != null && competitionSetting.CompetitionType ==
                                   CompetitionType.TeamFigureSkating;

            // print 'after' if it is marked so
            var after = ShowAfter ? "After " : string.Empty;
            // Without a Segment the date, time, segment name and category text start empty or
            // null. The category name then holds only the "After " prefix when ShowAfter is set.
            var t = new title
            {
                t_venueCode = competitionSetting?.Odf?.VenueCode,
                t_date = Segment?.StartTime.ToPrintDate(),
                t_AsOf_Date = System.DateTime.Now.ToPrintDate(),
                t_AsOf_Time = System.DateTime.Now.ToPrintTime(),
                t_start_time = Segment?.StartTime.ToPrintTime(),
                t_segment_name = Segment?.Name,
                t_category_name = after + Segment?.ParentCategory?.Name,
                t_event_name = competitionEvent?.Name
            };
            // print category
            if (Category != null)
            {
                // A team event printed as EntryByEventTeam gets no category name at all. Every
                // other case overrides the segment-based name with the Category name.
                t.t_category_name = isTeamSportEvent && OrisCode == PrintTable.EntryByEventTeam
                                        ? string.Empty
                                        : after + Category.Name;
                // Overwritten again below whenever competitionEvent is known, so this value only
                // survives when competitionEvent is null.
                t.t_event_name = Category.ParentEvent.Name;
            }

            // event title:
            if (competitionEvent != null)
            {
                // The event resolved at the top of the method wins over the Category's parent
                // event.
                t.t_event_name = competitionEvent.Name;

                // Event-level progress is written here, but ShowTeamAfterXofY below overwrites
                // both values when it is set.
                if (EventTitle)
                {
                    // print total number of finished events
                    t.t_AfterX = GetFinishedEvents(competitionEvent);

                    // print total number of events
                    t.t_AfterY = GetNumberOfEvents(competitionEvent);
                }
            }

            // If the printed list is the one that creates the section, we print the start time of the
            // category. If the custom order section is the only one, there will be no start time.
            // Print the start date of the last segment instead.
            if (string.IsNullOrEmpty(t.t_date))
            {
                // Only runs when no Segment date was set, so a segment's own start time always
                // takes precedence.
                var lastSegment = Category?.GetLastSegment();
                if (lastSegment != null) t.t_date = lastSegment.StartTime.ToPrintDate();
            }

            // print 'after X of Y' segments
            if (ShowTeamAfterXofY)
            {
                // Team events count finished segments of every type across all categories. Other
                // events count only segments of the same SegmentType as Segment. Both need Segment
                // to be non-null.
                t.t_AfterX = isTeamSportEvent ? GetNumberOfAllFinishedSegments() : GetNumberOfFinishedSegments();
                t.t_AfterY = isTeamSportEvent ? GetNumberOfAllSegments() : GetNumberOfSegments();
            }

            return new System.Collections.Generic.List<title> {t};
        }

        /// <summary>
        /// Assumes CompetitionSetting is non-null; the caller only checks the event itself.
        /// </summary>
        private static string GetFinishedEvents(CompetitionEvent competitionEvent)
        {
            return competitionEvent.CompetitionSetting.GetNumberOfFinishedEvents().ToString();
        }

        private string GetNumberOfAllSegments()
        {
            // Counts every segment in every category of the event, whatever its type.
            return Segment.ParentCategory.ParentEvent.Categories.SelectMany(x => x.Segments).Count()
                .ToString();
        }

        private string GetNumberOfFinishedSegments()
        {
            // Example: short segments for Men and Ladies with only Men finished gives "1" for a
            // short segment.
            return Segment.ParentCategory.ParentEvent.Categories.SelectMany(x => x.Segments)
                .Where(x => x.SegmentType == Segment.SegmentType && x.IsFinished()).Count().ToString();
        }

        private string GetNumberOfAllFinishedSegments()
        {
            return Segment.ParentCategory.ParentEvent.Categories.SelectMany(x => x.Segments).Where(x => x.IsFinished())
                .Count().ToString();
        }

        /// <summary>
        /// Assumes CompetitionSetting is non-null, as in GetFinishedEvents.
        /// </summary>
        private static string GetNumberOfEvents(CompetitionEvent competitionEvent)
        {
            return competitionEvent.CompetitionSetting.GetNumberOfEvents().ToString();
        }

        private string GetNumberOfSegments()
        {
            return Segment.ParentCategory.ParentEvent.Categories.SelectMany(x => x.Segments)
                .Where(x => x.SegmentType == Segment.SegmentType).Count().ToString();
        }

        #endregion
    }
}
