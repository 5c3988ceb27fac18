/*
 * Contracts for computing category points per entry. The factory creates calculators and takes
 * them back through its own Dispose rather than through IDisposable. One overload takes ranks
 * paired with separate points per result; the other takes segment ranks.
 */
using System.Data.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common
{
    public interface ICategoryPointsCalcFactory
    {
        ICategoryPointsCalc Create();
        void Dispose(ICategoryPointsCalc calc);
    }

    public interface ICategoryPointsCalc
    {
        IDictionary<Entry, decimal> CalculatePointsFor(IList<KeyValuePair<CompetitorResult, int>> segmentRanks, IDictionary<CompetitorResult, decimal> segmentPoints);
        IDictionary<Entry, decimal> CalculatePointsFor(IList<SegmentRank> segmentRanks);
    }
}
