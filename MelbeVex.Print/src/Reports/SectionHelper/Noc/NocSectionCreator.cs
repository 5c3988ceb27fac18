/*
 * Collects the distinct nations of every competitor entered in any category of any competition of
 * the event, by double dispatch: CreateNocs resets a shared set and calls Accept on each
 * competitor, and the Visit overloads add nocs rows for singles, both couple partners,
 * synchronized teams, and team members recursively. The result keeps the first row per NOC code,
 * sorted by NOC_Sort.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Noc;

[OrisCode(PrintTable.C21C1, PrintTable.OUC3B, PrintTable.TES_TPC_TO, PrintTable.TRN6E3)]
public class NocSectionCreator : INocSectionCreator, ICompetitorVisitor<int>
{
    private readonly CompetitionEvent _competitionEvent;
    private readonly PrintTable _orisCode;
    /// <summary>
    /// Shared by all Visit overloads and created only in CreateNocs, so Visit must not be called
    /// before it.
    /// </summary>
    private ISet<nocs> _resultNocs;

    public NocSectionCreator(CompetitionEvent competitionEvent, PrintTable orisCode)
    {
        _competitionEvent = competitionEvent;
        _orisCode = orisCode;
    }

    public int Visit(Single single)
    {
        _resultNocs.Add(GetNoc(single.Person.Nation));
        return single.Id;
    }

    public int Visit(Couple couple)
    {
        _resultNocs.Add(GetNoc(couple.Lady.Nation));
        _resultNocs.Add(GetNoc(couple.Man.Nation));
        return couple.Id;
    }

    public int Visit(Team team)
    {
        // Only the TES_TPC_TO table adds the team's own nation; every table adds the members'
        // nations through their own Visit.
        if (_orisCode == PrintTable.TES_TPC_TO)
        {
            _resultNocs.Add(GetNoc(team.Nation));
        }
        foreach (TeamMember teamMember in team.GetTeamMembers())
        {
            teamMember.Competitor.Accept(this);
        }
        return team.Id;
    }

    public int Visit(SynchronizedTeam synchronizedTeam)
    {
        _resultNocs.Add(GetNoc(synchronizedTeam.Nation));
        return synchronizedTeam.Id;
    }

    public IList<nocs> CreateNocs()
    {
        _resultNocs = new HashSet<nocs>();

        foreach (Entry entry in _competitionEvent.CompetitionSetting.Competitions
            .SelectMany(x => x.Categories)
            .SelectMany(x => x.Entries))
        {
            entry.Competitor.Accept(this);
        }
        return _resultNocs
            .GroupBy(item => item.NOC)
            .Select(item => item.First())
            .OrderBy(item => item.NOC_Sort)
            .ToList();
    }

    private static nocs GetNoc(Nation nation)
    {
        return new nocs { NOC = nation?.NocCode, Country = nation?.LongName, NOC_Sort = nation?.SortCode };
    }
}
