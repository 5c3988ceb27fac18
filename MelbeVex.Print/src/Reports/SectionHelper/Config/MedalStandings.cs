/*
 * Produces the config section for world or medal standings of an event. The injected calculator
 * runs over the competition settings, and its AinMedals result sets yn_ain. MedalStandingsCalc
 * must be assigned before CreateConfigSection is called.
 */
using MelbeVex.Calculation.Calculator.MedalStandings;
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

/// <summary>
/// Serves both the running and the finished standings tables.
/// </summary>
[OrisCode(PrintTable.WorldStanding,PrintTable.WorldStanding_finished)]
public class MedalStandings : ConfigBase, IConfigSectionCreator
{
    public IMedalStandingsCalc MedalStandingsCalc { get; set; }

    readonly CompetitionEvent _competitionEvent;

    public MedalStandings(CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
    }

    public IList<config> CreateConfigSection()
    {
        config config = GenerateBase(_competitionEvent, null);

        // The calculation must run first, because AinMedals is read from the calculator right
        // after it.
        MedalStandingsCalc.CalculateMedalStandings(_competitionEvent.CompetitionSetting);
        // Overrides the base config's fixed "n".
        config.yn_ain = MedalStandingsCalc.AinMedals ? "y" : "n";

        return [config];
    }

}
