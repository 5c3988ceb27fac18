using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Title
{
    [OrisCode(PrintTable.SegmentResultTeam)]
    public class TitleResultsTeam : TitleBaseSectionCreator
    {
        /// <summary>
        /// With Segment set, the title gets the segment's date, time and name. The "after X of Y"
        /// count is always shown, with the "After " prefix only for team events.
        /// </summary>
        public TitleResultsTeam(Segment segment)
        {
            // set title segment to the section, all information we need are in the segment
            // Title will be generated from other information in the creater like start time etc.
            var competitionEvent = segment.ParentCategory.ParentEvent;
            // May be null, in which case the event is treated as not a team event.
            var competitionSetting = competitionEvent.CompetitionSetting;

            // get wether we use FS or teams FS or Cup
            var isTeamSportEvent = competitionSetting != null &&
                                   competitionSetting.CompetitionType == CompetitionType.TeamFigureSkating;


            // print category
            Category = segment.ParentCategory;
            Segment = segment;
            EventTitle = false;
            CompetitionEvent = competitionEvent;
            ShowAfter = isTeamSportEvent;
            ShowTeamAfterXofY = true;
        }
    }
}
