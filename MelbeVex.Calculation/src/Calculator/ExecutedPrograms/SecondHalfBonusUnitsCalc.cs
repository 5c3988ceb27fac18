using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    /// <summary>
    /// Pairs every unit, in program order, with the second-half flag the technical panel set on it
    /// (from the clock or by hand). Every unit is returned, because the unit calculator factory
    /// builds calculators only for the units listed here; whether the bonus applies to the unit's
    /// elements and by which factor is left to the unit calculator and the segment rule.
    /// </summary>
    public class SecondHalfBonusUnitsCalc : ISecondHalfBonusUnitsCalc
    {
        public IEnumerable<KeyValuePair<Unit, bool>> GetSecondHalfBonusUnits(ICollection<Unit> units, Segment segment)
        {
            return units.Select(unit => new KeyValuePair<Unit, bool>(unit, unit.IsSecondHalf)).ToList();
        }
    }
}
