/*
 * Produces the config section for the time schedule of one segment. Time is switched on, and
 * nation, rank, reference and birthday are off. The judge count is an empty string.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

[OrisCode(PrintTable.TimeScheduleSingle)]
public class TimeScheduleSingle : ConfigBase, IConfigSectionCreator
{
    private readonly Segment _segment;

    public TimeScheduleSingle(Segment segment)
    {
        _segment = segment;
    }

    public IList<config> CreateConfigSection()
    {
        config config = GenerateBase(_segment.ParentCategory.ParentEvent, _segment);

        config.yn_time = "y";
        config.yn_rank = "n";
        config.yn_Ref = "n";
        // Overrides the nation flag from the base config whatever PdfShowNation is set to.
        config.yn_nation = "n";
        config.no_OffIT = "";
        config.yn_birthday = "n";

        return [config];
    }
}
