/*
 * Produces one athlete row per competition official, ordered by CompetitionOfficialsComparer and
 * converted through the injected DataAthleteForPerson, which must be set before CreateAthletes
 * runs.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.AthletesForCompetitor;
using ServiceContracts.Print;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Print.ReportDocument;


namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete;

[OrisCode(PrintTable.officials)]
public class Officials : IDataAthleteSectionCreator
{
    private readonly CompetitionEvent _competitionEvent;

    public IDataAthleteForPerson DataAthleteForPerson { get; set; }
    public Officials(CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
    }

    public IList<dataAthlete> CreateAthletes()
    {
        var officials = _competitionEvent.CompetitionSetting.Officials;
        // If the setting has no officials list, the result is null rather than an empty list.
        return officials?.OrderBy(official => official, new CompetitionOfficialsComparer())
            .Select(officials=>DataAthleteForPerson.CreateDataAthleteFrom(officials.Person)).ToList();
    }
}
