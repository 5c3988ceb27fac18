/*
 * Factory contract that creates a base-value calculator for a segment and takes it back through
 * Dispose.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation
{
    public interface IBaseValueCalcFactory
    {
        IBaseValueCalc Create(Segment segment);
        void Dispose(IBaseValueCalc calc);
    }
}
