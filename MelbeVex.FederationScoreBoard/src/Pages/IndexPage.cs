/*
 * Renders the parameterless "IndexTemplate" through the injected template service and names the
 * result "index.htm", while the other pages here use "scb.htm".
 */
using MelbeVex.RazorEngine.Services;

namespace MelbeVex.FederationScoreBoard.Pages;

public class IndexPage : IIndexPage
{
    public IRazorTemplateService RazorTemplateService { get; set; }

    public async Task<PageData> CreatePage()
    {
        var pageData = new PageData();
        var pageContent =await RazorTemplateService.CompileAsync("IndexTemplate");
        pageData.Content = pageContent;
        pageData.Name = "index.htm";
        return pageData;
    }
}
