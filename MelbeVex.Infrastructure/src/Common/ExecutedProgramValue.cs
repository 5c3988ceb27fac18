/*
 * Holds the computed score breakdown of a performed program: component averages, the deduction,
 * trimmed element and component totals, the total score and per-unit values. Unit base values are
 * summed on demand, with or without bonus.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common
{
    public class ExecutedProgramValue
    {
        public IDictionary<SkatingComponent, decimal> ComponentAverageFactoredValues;
        public IDictionary<SkatingComponent, decimal> ComponentAverageValues;
        public decimal TotalDeduction;
        public decimal TotalElementScoreTrimmed;
        public decimal TotalProgramComponentScoreTrimmed;
        public decimal TotalScore;
        public List<UnitValues> Units;

        public decimal GetTotalBaseValueWithBonus()
        {
            // Units must be set before this is called, and an empty list sums to zero.
            return Units.Select(values => values.UnitBaseValueWithBonus).Sum();
        }

        public decimal GetTotalBaseValueWithoutBonus()
        {
            return Units.Select(values => values.UnitBaseValue).Sum();
        }
    }
}
