/*
 * Produces the config section for entry lists that include dates of birth, built from an event or
 * a category. Unlike EntryListByEvent, the birthday column is on in every case. No segment is
 * involved, and the judge count is an empty string.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

/// <summary>
/// One creator serves both the DoB entry list and the DoB section header.
/// </summary>
[OrisCode(PrintTable.EntryList_DoB,PrintTable.SectionHeader_DoB)]
public class EntryListWithDoB : ConfigBase, IConfigSectionCreator
{
    private readonly CompetitionEvent _competitionEvent;

    public EntryListWithDoB(CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
    }

    public EntryListWithDoB(Category category)
    {
        _competitionEvent = category.ParentEvent;
    }

    public IList<config> CreateConfigSection()
    {
        config config = GenerateBase(_competitionEvent, null);

        config.yn_time = "n";
        config.yn_rank = "n";
        config.yn_Ref = "n";
        config.no_OffIT = "";
        // Fixed "y", regardless of multi-sport settings.
        config.yn_birthday = "y";

        return [config];
    }
}
