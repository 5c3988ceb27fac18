using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    /// <summary>
    /// Creates the calculators for the units of one segment; the calculators it hands out should be
    /// returned through Dispose.
    /// </summary>
    public interface IUnitCalcFactory
    {
        void Dispose(IList<IUnitCalc> unitCalcList);
        IList<IUnitCalc> GetUnitCalculatorsFor(IList<Unit> units);
    }
}
