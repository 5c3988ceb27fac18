/*
 * Contracts for finding the competitor result that matches a segment competitor result. The
 * factory creates a finder for one segment and takes it back through Dispose, and the lookup's
 * return type allows null.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common
{
    public interface ICompetitorResultFinderFactory
    {
        ICompetitorResultFinder Create(Segment segment);
        void Dispose(ICompetitorResultFinder finder);
    }

    public interface ICompetitorResultFinder
    {
        CompetitorResult? GetCompetitorResult(SegmentCompetitorResult segmentCompetitorResult);
    }
}
