/*
 * Contract for choosing CSS class names for table headers and alternating rows from a category's
 * type, with segment overloads and separate team-event variants.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Website.Helper;

public interface IStyleGenerator
{
    string GetHeaderStyle(Segment segment);
    string GetHeaderStyle(Category category);
    string GetHeaderStyleTeamEvent();

    string GetStyleClassLine(Category category, int line, bool currentCompetitor = false);
    string GetStyleClassLine(Segment segment, int line, bool currentCompetitor = false);
    string GetStyleClassLine1(Segment segment);
    string GetStyleClassLine1(Category category);
    string GetStyleClassLine2(Category category);
    string GetStyleClassLineTeamEvent(int line);
}
