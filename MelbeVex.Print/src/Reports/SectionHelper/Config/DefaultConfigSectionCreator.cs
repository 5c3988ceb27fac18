/*
 * Supplies the config section for reports that have no creator of their own. It can be built from
 * an event, a category or a segment, and only the segment constructor keeps a segment. Time, rank,
 * reference and birthday columns are all switched off. With no segment, the judge count is null
 * and the segment-based base flags stay "n".
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

public class DefaultConfigSectionCreator : ConfigBase, IConfigSectionCreator
{
    private readonly CompetitionEvent _competitionEvent;
    private readonly Segment _segment;

    public DefaultConfigSectionCreator(CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
        _segment = null;
    }

    public DefaultConfigSectionCreator(Category category)
    {
        _competitionEvent = category.ParentEvent;
        _segment = null;
    }

    public DefaultConfigSectionCreator(Segment segment)
    {
        _competitionEvent = segment.ParentCategory.ParentEvent;
        _segment = segment;
    }

    public IList<config> CreateConfigSection()
    {
        config config = GenerateBase(_competitionEvent, _segment);

        config.yn_time = "n";
        config.yn_rank = "n";
        config.yn_Ref = "n";
        config.yn_birthday = "n";
        // Judge count formatted with ToPrintRank; null when there is no segment.
        config.no_OffIT = _segment?.NumberOfJudges.ToPrintRank();

        // Returns a one-element list holding this config row.
        return [config];
    }
}
