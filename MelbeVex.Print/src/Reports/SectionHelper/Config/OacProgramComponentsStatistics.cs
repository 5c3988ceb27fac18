/*
 * Produces the config section for the program component statistics reports of one segment. One
 * class serves five table codes. The stored code decides whether the reference column is shown,
 * while the judge count always comes from the segment. Time, rank and birthday are off.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

[OrisCode(
    PrintTable.PcsStatistics_first,
    PrintTable.PcsStatistics_second,
    PrintTable.PcsStatistics_first_with_comp,
    PrintTable.PcsStatistics_second_with_comp,
    PrintTable.PcsStatistics_comparison_with_graph)]
public class OacProgramComponentsStatistics : ConfigBase, IConfigSectionCreator
{
    /// <summary>
    /// Assigned only in the constructor and read only in CreateConfigSection.
    /// </summary>
    private PrintTable orisCode;
    private Segment segment;

    public OacProgramComponentsStatistics(PrintTable orisCode, Segment segment)
    {
        this.orisCode = orisCode;
        this.segment = segment;
    }

    public IList<config> CreateConfigSection()
    {
        CompetitionEvent competitionEvent = segment.ParentCategory.ParentEvent;
        config config = GenerateBase(competitionEvent, segment);

        config.yn_time = "n";
        config.yn_rank = "n";
        // Reference is "y" for first, first_with_comp and comparison_with_graph. Both second
        // variants get "n".
        config.yn_Ref = orisCode is PrintTable.PcsStatistics_first or PrintTable.PcsStatistics_first_with_comp or PrintTable.PcsStatistics_comparison_with_graph ? "y" : "n";
        config.yn_birthday = "n";
        // Judge count formatted with ToPrintRank.
        config.no_OffIT = segment?.NumberOfJudges.ToPrintRank();

        return [config];
    }
}
