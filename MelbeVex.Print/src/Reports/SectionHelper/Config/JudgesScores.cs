/*
 * Produces the config section for the judges' scores reports of one segment. One class serves six
 * table codes, and the stored code decides only whether the reference column is shown. Time, rank
 * and birthday are off. no_OffIT is left as the base config leaves it.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

[OrisCode(
    PrintTable.JudgingScores_Oic,
    PrintTable.JudgingScores_Pcs,
    PrintTable.JudgingScores_Oic_with_comp,
    PrintTable.JudgingScores_Pcs_with_comp,
    PrintTable.JudgingScores_long,
    PrintTable.JudgingScores_long_with_comp)]
public class JudgesScores : ConfigBase, IConfigSectionCreator
{
    private readonly PrintTable _orisCode;
    private readonly Segment _segment;

    public JudgesScores(PrintTable orisCode, Segment segment)
    {
        _orisCode = orisCode;
        _segment = segment;
    }

    public IList<config> CreateConfigSection()
    {
        // The segment is dereferenced directly, so it must not be null.
        config config = GenerateBase(_segment.ParentCategory.ParentEvent, _segment);

        config.yn_time = "n";
        config.yn_rank = "n";
        // Reference is "y" only for Oic_with_comp, Pcs_with_comp and long. Oic, Pcs and
        // long_with_comp get "n".
        config.yn_Ref = _orisCode is PrintTable.JudgingScores_Oic_with_comp or PrintTable.JudgingScores_Pcs_with_comp or PrintTable.JudgingScores_long ? "y" : "n";
        config.yn_birthday = "n";

        return [config];
    }
}
