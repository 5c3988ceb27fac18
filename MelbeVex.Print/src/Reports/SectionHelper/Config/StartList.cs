/*
 * Produces the config section for the planned and the actual start list of one segment. The table
 * code turns on the time column for the actual list. The rank and nation columns depend on the
 * segment's position and readiness.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

[OrisCode(PrintTable.StartList, PrintTable.ActualStartList)]
public class StartList : ConfigBase, IConfigSectionCreator
{
    private readonly PrintTable _orisCode;
    private readonly Segment _segment;

    public StartList(PrintTable orisCode, Segment segment)
    {
        _orisCode = orisCode;
        _segment = segment;
    }

    public IList<config> CreateConfigSection()
    {
        CompetitionEvent competitionEvent = _segment.ParentCategory.ParentEvent;
        config config = GenerateBase(competitionEvent, _segment);

        // Only the actual start list shows times.
        config.yn_time = _orisCode == PrintTable.ActualStartList ? "y" : "n";
        // See ShowRank for when rank is shown.
        config.yn_rank = ShowRank(competitionEvent) ? "y" : "n";
        config.yn_Ref = "n";
        // Replaces the base nation flag. It needs a ready starting order as well as the
        // PdfShowNation setting, so a segment whose order is not ready shows no nation.
        config.yn_nation = _segment?.IsStartingOrderReady() == true && competitionEvent.CompetitionSetting.PdfShowNation ? "y" : "n";
        config.yn_birthday = "n";

        return [config];
    }

    /// <summary>
    /// Rank is hidden for the first segment and for team competitions. Both conditions must fail
    /// for it to show.
    /// </summary>
    private bool ShowRank(CompetitionEvent competitionEvent)
    {
        return !_segment.IsFirstSegment() && !competitionEvent.IsTeamCompetition;
    }
}
