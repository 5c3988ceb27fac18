/*
 * Produces the config section for result details of one segment. It includes the scoring component
 * headers from the segment's rule and the judge count. Time, rank, reference and birthday columns
 * are off.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

[OrisCode(PrintTable.ResultsDetails)]
public class ResultDetails : ConfigBase, IConfigSectionCreator
{
    private readonly Segment _segment;

    public ResultDetails(Segment segment)
    {
        _segment = segment;
    }

    public IList<config> CreateConfigSection()
    {
        CompetitionEvent competitionEvent = _segment.ParentCategory.ParentEvent;
        // True adds no_components and the h_component headers.
        config config = GenerateBase(competitionEvent, _segment, true);

        config.yn_time = "n";
        config.yn_rank = "n";
        config.yn_Ref = "n";
        config.yn_birthday = "n";
        // Judge count formatted with ToPrintRank.
        config.no_OffIT = _segment?.NumberOfJudges.ToPrintRank();

        return [config];
    }
}
