/*
 * Builds the C21 legend for a category: the single Qual. row, unless the parent event's
 * competition setting marks a youth competition or a team competition.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(PrintTable.C21)]
public class EntryByEventTeam : ILegendSectionCreator
{
    private readonly Category _category;

    public EntryByEventTeam(Category category)
    {
        _category = category;
    }

    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        CompetitionSetting competitionSetting = _category.ParentEvent.CompetitionSetting;
        // Either case returns an empty list rather than null, so the result can be enumerated
        // directly.
        if (competitionSetting.IsYouthCompetition() || competitionSetting.CompetitionType == CompetitionType.Team)
        {
            return result;
        }
        result.AddRange(GetLegend());
        return result;
    }

    private static IEnumerable<legend> GetLegend()
    {
       yield return new legend("Qual.", "Qualification");
    }
}
