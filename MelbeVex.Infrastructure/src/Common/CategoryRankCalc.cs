/*
 * Contracts for category ranking. The factory builds a calculator bound to one segment and takes
 * it back through Dispose. CalculateRanking has an overload that also accepts a reason string.
 */
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common
{
    public interface ICategoryRankCalcFactory
    {
        ICategoryRankCalc Create(Segment segment);
        void Dispose(ICategoryRankCalc calc);
    }

    public interface ICategoryRankCalc
    {
        IEnumerable<CategoryRank> CalculateRanking();
        IEnumerable<CategoryRank> CalculateRanking(string reason);
    }
}
