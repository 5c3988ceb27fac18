/*
 * Produces the config section for judging sheets of one segment. It asks the base for component
 * headers, then turns off time, rank, reference and birthday columns. The table code decides
 * whether the judge count is included: long sheets get it, single sheets do not.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

[OrisCode(
    PrintTable.JudgingSheet_Long,
    PrintTable.JudgingSheet_Long_ETR,
    PrintTable.JudgingSheet_Single,
    PrintTable.JudgingSheet_Single_ETR)]
public class JudgesSheets : ConfigBase, IConfigSectionCreator
{
    private readonly PrintTable _orisCode;
    private readonly Segment _segment;

    public JudgesSheets(Segment segment, PrintTable orisCode)
    {
        _segment = segment;
        _orisCode = orisCode;
    }

    public IList<config> CreateConfigSection()
    {
        CompetitionEvent competitionEvent = _segment.ParentCategory.ParentEvent;
        // Passing true fills no_components and the h_component headers from the segment's rule.
        config config = GenerateBase(competitionEvent, _segment, true);

        config.yn_time = "n";
        config.yn_rank = "n";
        config.yn_Ref = "n";
        config.yn_birthday = "n";
        // Single and Single_ETR sheets get null. Long and Long_ETR sheets get the judge count
        // formatted with ToPrintRank.
        config.no_OffIT = (_orisCode is not (PrintTable.JudgingSheet_Single or PrintTable.JudgingSheet_Single_ETR)) ? _segment?.NumberOfJudges.ToPrintRank() : null;

        return [config];
    }
}
