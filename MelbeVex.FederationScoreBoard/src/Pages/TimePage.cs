/*
 * Wraps the given time text in a TimeModel and renders it with the "TimeTemplate" Razor template;
 * unlike the other pages, the output is named time.htm.
 */
using System.Threading.Tasks;
using MelbeVex.RazorEngine.Services;
using MelbeVex.FederationScoreBoard.Models;

namespace MelbeVex.FederationScoreBoard.Pages;

public class TimePage : ITimePage
{
    public IRazorTemplateService RazorTemplateService { get; set; }

    public async Task<PageData> CreatePage(string timeString)
    {
        var result = new PageData();

        var timeModel = new TimeModel {Time = timeString};
        var content = await RazorTemplateService.CompileAsync("TimeTemplate", timeModel);
        result.Content = content;
        result.Name = "time.htm";

        return result;
    }
}
