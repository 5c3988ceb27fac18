/*
 * Renders the title page for a segment. The event, category and segment names are copied into a
 * SegmentTitleModel and compiled with the "SegmentTitleTemplate" Razor template into a PageData
 * named scb.htm. The names pass through without the upper-casing that the result and skater pages
 * apply.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.RazorEngine.Services;
using MelbeVex.FederationScoreBoard.Models;

namespace MelbeVex.FederationScoreBoard.Pages;

public class SegmentTitlePage : ISegmentTitlePage
{
    public IRazorTemplateService RazorTemplateService { get; set; }

    public async Task<PageData> CreatePage(Segment segment)
    {
        var result = new PageData();

        var segmentTitleModel = new SegmentTitleModel
                                {
                                    Competition = segment.ParentCategory.ParentEvent.Name,
                                    Category = segment.ParentCategory.Name,
                                    Segment = segment.Name
                                };
        var content = await RazorTemplateService.CompileAsync("SegmentTitleTemplate", segmentTitleModel);
        result.Content = content;
        result.Name = "scb.htm";

        return result;
    }
}
