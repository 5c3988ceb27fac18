using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Odf.Builder.Helper;

/// <summary>
/// Finds competitor results within one segment; RunSegmentCache must be set before any lookup,
/// since every path except GetLastScored and the rank lookups reads the current competitor id
/// from it.
/// </summary>
public class CompetitorResultFinder : ICompetitorResultFinder
{
    private readonly Segment _segment;

    public IRunSegmentCache RunSegmentCache { get; set; }

    public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

    public CompetitorResultFinder(Segment segment)
    {
        _segment = segment;
    }

    public CompetitorResult GetCompetitorResult(SegmentCompetitorResult segmentCompetitorResult)
    {
        switch (segmentCompetitorResult)
        {
            case SegmentCompetitorResult.Next:
                return GetNext();
            case SegmentCompetitorResult.LastScored:
                return GetLastScored();
            case SegmentCompetitorResult.Current:
                return GetCurrent();
            case SegmentCompetitorResult.Last:
                return GetLast();
            case SegmentCompetitorResult.Rank1:
                return GetRanked(1);
            case SegmentCompetitorResult.Rank3:
                return GetRanked(3);
        }
        // Unlisted enum values fall back to the current competitor rather than failing.
        return GetCurrent();
    }

    /// <summary>
    /// Returns the highest start number that completed successfully, skipping the competitor
    /// currently on the ice so a just-finished current skater is not reported as the previous one.
    /// </summary>
    private CompetitorResult GetLast()
    {
        var orderedCompetitorResults = _segment.CompetitorResults.OrderBy(x => x.StartNumber).ToList();
        var result = orderedCompetitorResults.LastOrDefault(x => x.CompletedSuccessfully());
        if (result is null || result.Id != RunSegmentCache.GetCurrentCompetitorResultId())
        {
            return result;
        }
        // Removal affects only the local ordered copy, not the segment's collection.
        orderedCompetitorResults.Remove(result);
        return orderedCompetitorResults.LastOrDefault(x => x.CompletedSuccessfully());
    }

    /// <summary>
    /// Unlike GetLast, this does not exclude the current competitor.
    /// </summary>
    private CompetitorResult GetLastScored()
    {
        return _segment.CompetitorResults
                            .OrderBy(x => x.StartNumber)
                            .LastOrDefault(x => x.CompletedSuccessfully());        
    }

    /// <summary>
    /// With no current competitor, the first result that still needs to run is chosen; otherwise
    /// only Active results after the current start number qualify.
    /// </summary>
    private CompetitorResult GetNext()
    {
        var competitorResult = GetCurrent();

        // Null also covers a cached id that matches no result in this segment.
        if (competitorResult == null)
        {
            return _segment.CompetitorResults
                    .Where(result => result.NeedsToRun())
                    .OrderBy(result => result.StartNumber)
                    .FirstOrDefault();
        }

        return _segment
            .CompetitorResults
            .Where(result => result.Status == PerformanceStatus.Active)
            .OrderBy(result => result.StartNumber)
            .FirstOrDefault(result => result.StartNumber > competitorResult.StartNumber);
    }

    /// <summary>
    /// The result holding the given segment rank, or null while nobody holds it.
    /// </summary>
    private CompetitorResult GetRanked(int rank)
    {
        var calc = SegmentRankingCalcFactory.Create();
        var segmentRank = calc.CalculateRank(_segment).FirstOrDefault(x => x.Rank == rank);
        SegmentRankingCalcFactory.Dispose(calc);
        return segmentRank?.CompetitorResult;
    }

    /// <summary>
    /// Returns null when the cached id belongs to no result of this segment.
    /// </summary>
    private CompetitorResult GetCurrent()
    {
        var competitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
        return _segment.CompetitorResults.FirstOrDefault(x => x.Id == competitorResultId);
    }
}
