/*
 * Renders the medal page for one category and place. The category name is upper-cased with the
 * invariant culture, the place becomes "1st", "2nd" or "3rd", and each competitor becomes a name
 * and NOC code pair. The model is rendered with the "MedalTemplate" Razor template into a page
 * named "scb.htm".
 */
using System;
using System.Globalization;
using System.Linq;
using MelbeVex.FederationScoreBoard.Models;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.RazorEngine.Services;
using ServiceContracts.ScoreBoard;

namespace MelbeVex.FederationScoreBoard.Pages;

public class MedalPage : IMedalPage
{
    public IRazorTemplateService RazorTemplateService { get; set; }

    /// <summary>
    /// Competitors are projected lazily, so the template enumerates the sequence when it renders.
    /// </summary>
    public async Task<PageData> CreatePage(string categoryName, Place place, IEnumerable<Competitor> competitors)
    {
        var pageData = new PageData();

        // GetPlaceString runs while the model is being built, so an unsupported place throws here
        // and no template is rendered.
        var model = new MedalModel
                    {
                        Category = categoryName.ToUpper(CultureInfo.InvariantCulture),
                        Place = GetPlaceString(place),
                        Competitors = competitors.Select(c => new CompetitorModel
                                                              {
                                                                  Name = c.SCBName(),
                                                                  Noc = c.GetNocCode()
                                                              })
                    };

        var pageContent = await RazorTemplateService.CompileAsync("MedalTemplate", model);
        pageData.Content = pageContent;

        pageData.Name = "scb.htm";

        return pageData;
    }

    /// <summary>
    /// Only the three medal places are supported; any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private string GetPlaceString(Place place)
    {
        // Gold, Silver and Bronze map to "1st", "2nd" and "3rd"; for example Place.Silver yields
        // "2nd".
        switch(place)
        {
            case Place.Gold:
            {
                return  "1st";
            }
            case Place.Silver:
            {
                return  "2nd";
            }
            case Place.Bronze:
            {
                return  "3rd";
            }
            default:
            {
                // The exception carries the parameter name and the rejected value, so the caller
                // can see which place was passed.
                throw new ArgumentOutOfRangeException(nameof(place), place, null);
            }
        }
    }
}
