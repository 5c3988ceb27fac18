/*
 * Produces the config section for an entry list, built from an event or a category. No segment is
 * involved, so provisional and medal flags stay "n". The judge count is an empty string. Birthday
 * depends on whether the competition is multi-sport.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

[OrisCode(PrintTable.EntryList)]
public class EntryListByEvent : ConfigBase, IConfigSectionCreator
{
    private readonly CompetitionEvent _competitionEvent;

    public EntryListByEvent(CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
    }

    public EntryListByEvent(Category category)
    {
        _competitionEvent = category.ParentEvent;
    }

    public IList<config> CreateConfigSection()
    {
        // Null segment: no provisional status, medal flag or judge count is taken from a segment.
        config config = GenerateBase(_competitionEvent, null);

        config.yn_time = "n";
        config.yn_rank = "n";
        config.yn_Ref = "n";
        // Empty string here, whereas the segment-based creators produce null when there is no
        // segment.
        config.no_OffIT = "";
        // Multi-sport competitions get "y", all others "n".
        config.yn_birthday = config.yn_birthday = _competitionEvent.CompetitionSetting.IsMultiSportCompetition() ? "y" : "n";

        return [config];
    }
}
