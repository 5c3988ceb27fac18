/*
 * Fills the title section's context from one of three scopes: a whole event, a single segment, or
 * a category together with a report code. Each constructor sets CompetitionEvent, reaching the
 * event through the parent links of the segment or category. Only the event constructor sets
 * EventTitle to true.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Title
{
    public class DefaultTitleSectionCreator : TitleBaseSectionCreator
    {
        public DefaultTitleSectionCreator(CompetitionEvent competitionEvent)
        {
            CompetitionEvent = competitionEvent;
            EventTitle = true;
        }

        public DefaultTitleSectionCreator(Segment segment)
        {
            Segment = segment;
            EventTitle = false;
            // The segment must have a parent category, and that category must have a parent event,
            // or this line throws.
            CompetitionEvent = segment.ParentCategory.ParentEvent;

            // The team-progress display is switched on only for team events. For other events it
            // keeps the base class default.
            if (CompetitionEvent.IsTeamCompetition)
            {
                ShowTeamAfterXofY = true;
            }
        }

        public DefaultTitleSectionCreator(Category category, PrintTable orisCode)
        {
            Category = category;
            EventTitle = false;
            CompetitionEvent = category.ParentEvent;
            OrisCode = orisCode;
        }
    }
}
