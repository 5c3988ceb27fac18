/*
 * Renders the medal podium for one category. The category name is upper-cased invariantly, and
 * each CategoryRank becomes a CompetitorModel with name, nation code and place. The model goes to
 * "PodiumTemplate" and the page is named "scb.htm".
 */
using System.Globalization;
using System.Linq;
using MelbeVex.FederationScoreBoard.Models;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.RazorEngine.Services;

namespace MelbeVex.FederationScoreBoard.Pages;

public class PodiumPage : IPodiumPage
{
    public IRazorTemplateService RazorTemplateService { get; set; }

    public async Task<PageData> CreatePage(string categoryName, IEnumerable<CategoryRank> competitors)
    {
        var pageData = new PageData();

        var model = new MedalModel
                    {
                        Category = categoryName.ToUpper(CultureInfo.InvariantCulture),
                        Competitors = competitors.Select(c => new CompetitorModel
                                                              {
                                                                  Name = c.Competitor.SCBName(),
                                                                  Noc = c.Competitor.GetNocCode(),
                                                                  Place = c.Rank.ToString()
                                                              })
                    };

        var pageContent = await RazorTemplateService.CompileAsync("PodiumTemplate", model);
        pageData.Content = pageContent;

        pageData.Name = "scb.htm";

        return pageData;
    }
}
