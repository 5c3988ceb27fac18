/*
 * Renders the victory ceremony page for a category name through the "VictoryCeremonyTemplate" and
 * names the output scb.htm.
 */
using System.Threading.Tasks;
using MelbeVex.RazorEngine.Services;
using MelbeVex.FederationScoreBoard.Models;

namespace MelbeVex.FederationScoreBoard.Pages;

public class VictoryCeremonyPage : IVictoryCeremonyPage
{
    public IRazorTemplateService RazorTemplateService { get; set; }

    public async Task<PageData> CreatePage(string categoryName)
    {
        var result = new PageData();

        // Upper-casing uses the invariant culture, so the title does not change with the machine's
        // culture settings.
        var victoryCeremonyModel = new VictoryCeremonyModel {Category = categoryName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)};
        var content = await RazorTemplateService.CompileAsync("VictoryCeremonyTemplate", victoryCeremonyModel);
        result.Content = content;
        result.Name = "scb.htm";

        return result;
    }
}
