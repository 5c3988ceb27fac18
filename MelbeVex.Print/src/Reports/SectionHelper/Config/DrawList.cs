/*
 * Produces the config section for the draw list of one segment. It takes the base config, turns
 * off time, rank and reference columns, and adds the segment's judge count. Birthday is shown only
 * in multi-sport competitions.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

/// <summary>
/// Links this creator to the DrawList print table.
/// </summary>
[OrisCode(PrintTable.DrawList)]
public class DrawList : ConfigBase, IConfigSectionCreator
{
    private readonly CompetitionEvent _competitionEvent;
    private readonly Segment _segment;

    public DrawList(Segment segment)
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
        // Birthday appears only when the competition is multi-sport.
        config.yn_birthday = _competitionEvent.CompetitionSetting.IsMultiSportCompetition() ? "y" : "n";
        config.no_OffIT = _segment?.NumberOfJudges.ToPrintRank();

        return [config];
    }
}
