/*
 * Builds the HTML entries page for one category: loads the category, turns its entries into
 * models, renders them through Razor templates and returns the page together with its file name.
 * CreateCategoryWebsite is the only public entry point. It calls the three private model builders
 * in page order (header, entry list, footer), compiling one template per part plus a header
 * picture with no model. It joins the four fragments in that order. All category data is read
 * inside one session and transaction, which is rolled back at the end.
 */
namespace MelbeVex.Website.Website;

using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Extension;
using Helper;
using Infrastructure.Common.Connections;
using Infrastructure.Common.NamesGenerators;
using Infrastructure.DomainModel.Competition;
using Models;
using RazorEngine.Services;

public class CategoryEntriesWebsite : ICategoryWebsite
{
    public ILinkGenerator LinkGenerator { get; set; }
    public IPrintNamesGenerator NamesGenerator { get; set; }
    public IRazorTemplateService RazorTemplateService { get; set; }
    public ISessionManager SessionManager { get; set; }
    public IStyleGenerator StyleGenerator { get; set; }

    /// <summary>
    /// The file name comes from the link generator with CategoryLinkType.Entries, so the page is
    /// stored under the same name that other pages link to. Every template is compiled while the
    /// session is still open, because the models walk lazily reached relations such as ParentEvent
    /// and Entries.
    /// </summary>
    public async Task<WebsiteResult> CreateCategoryWebsite(int categoryId)
    {
        string websiteName;
        string website;
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var category = session.Load<Category>(categoryId);

                websiteName = LinkGenerator.GetCategoryLink(category, CategoryLinkType.Entries);

                var begin = BuildBeginWebsiteModel(category);
                var beginWebsite = await RazorTemplateService.CompileAsync("BeginWebsiteTemplate", begin);

                var picture = await RazorTemplateService.CompileAsync("HeaderPictureTemplate");

                var entries = BuildEntriesModel(category);
                var entriesWebsite = await RazorTemplateService.CompileAsync("EntryWebsiteTemplate", entries);

                var end = BuildEndWebsiteModel();
                var endWebsite = await RazorTemplateService.CompileAsync("EndWebsiteTemplate", end);

                website = beginWebsite + picture + entriesWebsite + endWebsite;

                // Only reads happen here, so the transaction is rolled back rather than committed
                // and nothing is written back.
                tx.Rollback();
            }
        }

        return new WebsiteResult {WebsiteContent = website, WebsiteName = websiteName};
    }

    /// <summary>
    /// The separator is added only when there is a competition name. A name "Open" and category
    /// "Juniors" give the title "Open - Juniors", while an empty name gives just "Juniors".
    /// </summary>
    private static BeginWebsiteModel BuildBeginWebsiteModel(Category category)
    {
        var event0 = category.ParentEvent;
        var setting = event0.CompetitionSetting;
        var competitionName = setting.GetName();
        if (!string.IsNullOrEmpty(competitionName))
        {
            competitionName += " - ";
        }

        return new BeginWebsiteModel
        {
            Title = competitionName + category.Name,
            Year = setting.StartDate.Year.ToString(CultureInfo.InvariantCulture),
            Description = competitionName
        };
    }

    private static EndWebsiteModel BuildEndWebsiteModel()
    {
        var now = DateTime.Now;
        return new EndWebsiteModel {Copyright = now.Year.ToString(), LastUpdate = now.ToWebsiteDateWithTime()};
    }

    private EntriesModel BuildEntriesModel(Category category)
    {
        // Withdrawn entries are dropped before sorting and numbering. Entries are sorted by NOC
        // sort code first, then by competitor name within the same code.
        var entries = category.Entries.Where(x => x.Status != EntryStatus.EntryWithdrawn);
        entries = entries.OrderBy(x => x.Competitor.GetNocSortCode()).ThenBy(x => x.Competitor.GetName());
        var setting = category.ParentEvent.CompetitionSetting;
        var result = new EntriesModel
        {
            HeaderText = category.Name,
            ClassColor = StyleGenerator.GetHeaderStyle(category),
            Entries = [],
            ShowClub = setting.PdfShowClub,
            ShowNation = setting.PdfShowNation
        };
        // The counter starts at 1 and advances only for shown entries, so numbers run without
        // gaps. For example, four entries with one withdrawn are numbered 1 to 3. The same value
        // is passed to the row style.
        var counter = 1;
        foreach (var entry in entries)
        {
            var competitor = entry.Competitor;
            var model = new EntryModel
            {
                No = counter.ToString(),
                ClassColor = StyleGenerator.GetStyleClassLine(category, counter),
                FullName = NamesGenerator.GetNameLongFrom(competitor),
                Noc = competitor.GetNocCode(),
                BiosLink = LinkGenerator.GetBiosLink(competitor),
                ActivateBiosLink = LinkGenerator.GetBiosLinkActivator(category.ParentEvent, competitor),
                NationFlagLink = LinkGenerator.GetNocImageLink(competitor.GetNocCode()),
                Club = competitor.GetClubShort(),
                ClubName = competitor.GetClub(),
                ClubName2 = competitor.GetClub2()
            };
            counter++;
            result.Entries.Add(model);
        }

        return result;
    }
}
