/*
 * Builds an IUnitCalc for each skating discipline from a UnitCalcParameter, and has a Dispose
 * method for handing a calculator back.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    public interface IUnitCalcFactory2
    {
        void Dispose(IUnitCalc performedElement);
        IUnitCalc GetUnitCalcIceDance(UnitCalcParameter unitCalcParameter);
        IUnitCalc GetUnitCalcSinglesAndPairs(UnitCalcParameter unitCalcParameter);
        IUnitCalc GetUnitCalcSoloIceDance(UnitCalcParameter unitCalcParameter);
        IUnitCalc GetUnitCalcSynchronizedSkating(UnitCalcParameter unitCalcParameter);
    }
}
