/*
 * Renders the parameterless "EmptyTemplate" through the injected template service and pairs the
 * markup with the file name "scb.htm".
 */
using MelbeVex.RazorEngine.Services;

namespace MelbeVex.FederationScoreBoard.Pages;

public class EmptyPage : IEmptyPage
{
    /// <summary>
    /// Must be assigned before CreatePage runs, because it is used without a null check.
    /// </summary>
    public IRazorTemplateService RazorTemplateService { get; set; }

    public async Task<PageData> CreatePage()
    {
        var pageData = new PageData();

        var pageContent = await RazorTemplateService.CompileAsync("EmptyTemplate");
        pageData.Content = pageContent;

        pageData.Name = "scb.htm";

        return pageData;
    }
}
