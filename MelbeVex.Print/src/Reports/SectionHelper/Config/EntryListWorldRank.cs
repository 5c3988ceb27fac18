/*
 * Produces the config section for an entry list ordered by world ranking, built from a category.
 * It is the only entry-list creator here that turns the rank column on. Time, reference and
 * birthday stay off.
 */
using ServiceContracts.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Config;

[OrisCode(PrintTable.EntryList_WorldRank)]
public class EntryListWorldRank : ConfigBase, IConfigSectionCreator
{
    private readonly Category _category;

    public EntryListWorldRank(Category category)
    {
        _category = category;
    }

    public IList<config> CreateConfigSection()
    {
        // The event comes from the category's parent, so the category must have one.
        CompetitionEvent competitionEvent = _category.ParentEvent;
        config config = GenerateBase(competitionEvent, null);

        config.yn_time = "n";
        // Rank is on here, unlike the other entry lists.
        config.yn_rank = "y";
        config.yn_Ref = "n";
        config.no_OffIT = "";
        config.yn_birthday = "n";

        return [config];
    }
}
