/*
 * Lists the distinct nations of the event's officials for the OUC41 table: one nocs row per
 * official, the first row kept per NOC code, ordered by NOC_Sort.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Noc;

[OrisCode(PrintTable.OUC41)]
public class NocSectionCreatorOfficials : INocSectionCreator
{
    private readonly CompetitionEvent _competitionEvent;

    public NocSectionCreatorOfficials(CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
    }

    public IList<nocs> CreateNocs()
    {
        return _competitionEvent.CompetitionSetting.Officials
            .Select(officials => GetNoc(officials.Person.Nation))
            .GroupBy(item => item.NOC)
            .Select(item => item.First())
            .OrderBy(item => item.NOC_Sort)
            .ToList();
    }

    /// <summary>
    /// A null nation gives a row whose fields are all null; such rows group together under a null
    /// NOC code.
    /// </summary>
    private static nocs GetNoc(Nation nation)
    {
        return new nocs { NOC = nation?.NocCode, Country = nation?.LongName, NOC_Sort = nation?.SortCode };
    }
}
