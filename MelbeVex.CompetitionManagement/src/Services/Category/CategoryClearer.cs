/*
 * Resets a category's competition data. Its ODF and PDF messages are cleared and each segment is
 * cleared through SegmentClearer. Every entry goes back to Active with no legacy rank, and the
 * cached ODF version numbers are dropped.
 */
using MelbeVex.CompetitionManagement.Services.Segment;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.CompetitionManagement.Services.Category;

public class CategoryClearer : ICategoryClearer
{
    public MelbeVex.Infrastructure.Common.IRunSegmentCache RunSegmentCache { get; set; }
    public ISegmentClearer SegmentClearer { get; set; }

    public void ClearCategory(MelbeVex.Infrastructure.DomainModel.Competition.Category category)
    {
        category.OdfMessages.Clear();
        category.PdfMessages.Clear();
        foreach (var segment in category.Segments) {
            SegmentClearer.ClearSegment(segment);
        }
        foreach (var entry in category.Entries) {
            entry.Status = EntryStatus.Active;
            entry.EntryRankLegacy = null;
        }

        // No session is used here, so the category changes are not saved by this method.
        RunSegmentCache.ClearOdfVersionNumbers();
     }
}
