/*
 * Contracts for a draw group calculator that a factory creates and takes back. CalculateDrawGroups
 * takes a category and returns nothing.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common
{
    public interface IDrawGroupCalcFactory
    {
        IDrawGroupCalc Create();
        void Dispose(IDrawGroupCalc program);
    }

    public interface IDrawGroupCalc
    {
        void CalculateDrawGroups(Category category);
    }
}
