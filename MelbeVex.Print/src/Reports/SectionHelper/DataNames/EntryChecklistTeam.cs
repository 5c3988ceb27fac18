/*
 * Builds one row per team for the team entry check list, taking only entries whose competitor is a
 * Team from every category of the competition setting. Each row starts from the competitor-level
 * name creator, which must be assigned before CreateNames. The row then gets its ID and nation
 * codes from the team. A team that is entered in several categories appears once.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForCompetitor;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames;

[OrisCode(new[] { PrintTable.C018 })]
public class EntryChecklistTeam : IDataNamesSectionCreator
{
    private readonly CompetitionEvent _competitionEvent;
    public ICreatorDataNamesFromCompetitor? CreatorDataNames { get; set; }

    public EntryChecklistTeam(CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
    }

    public IList<dataNames> CreateNames()
    {
        // OrderBy is stable and GroupBy keeps groups in the order their first element appears. So
        // the result stays sorted by NOC_Sort, and the kept row for each team ID is its first one
        // in category order.
        var result =_competitionEvent.CompetitionSetting.GetAllCategories()
            .SelectMany(CreateNamesForListC38From)
            .OrderBy(x => x.NOC_Sort)
            .GroupBy(x => x.ID)
            .Select(x => x.First());
        return result.ToList();
    }
    
    private IEnumerable<dataNames> CreateNamesForListC38From(Category category)
    {
        var dataNames = new List<dataNames>();
        foreach (var entry in category.Entries)
        {
            // ignore everything else than team entry from competitor
            if (entry.Competitor is not Team team) continue;

            // The null-forgiving operator only silences the compiler. If the property is
            // unassigned, this line throws for the first team entry.
            var dataName = CreatorDataNames!.CreateDataAthleteFrom(entry.Competitor);
            FillDataAthleteDetailsFrom(dataName, team);
            dataNames.Add(dataName);
        }
        
        return dataNames;
    }
    
    // The ID and nation codes are set after the creator runs, so they replace any values it put in
    // those fields.
    private static void FillDataAthleteDetailsFrom(dataNames dataName, Competitor team)
    {
        dataName.ID = team.Id.ToString();
        dataName.NOC = team.GetNocCode();
        dataName.NOC_Sort = team.GetNocSortCode();
    }
}
