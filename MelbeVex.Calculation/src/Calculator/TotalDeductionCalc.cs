/*
 * Adds up a program's total deduction. This is the value of each majority deduction that was
 * given, plus the point value of each minority deduction recorded on the program. Each calculator
 * is created and disposed through its own factory.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Linq;

namespace MelbeVex.Calculation.Calculator
{
    public class TotalDeductionCalc : ITotalDeductionCalc
    {
        public IMajorityDeductionCalcFactory MajorityDeductionCalcFactory { get; set; }
        
        public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; }

        public decimal CalculateTotalDeduction(ExecutedProgram executedProgram)
        {
            if (executedProgram != null)
            {
                return DeductionValues(executedProgram).Sum();
            }

            // A null program has no deductions and totals zero.
            return 0m;
        }

        private IEnumerable<decimal> DeductionValues(ExecutedProgram executedProgram)
        {
            var values = new List<decimal>();

            IMajorityDeductionCalc calc = MajorityDeductionCalcFactory.Create(executedProgram);
            IEnumerable<MajorityDeductionValue> deductions = calc.GetDeductions();
            values.Add(deductions.Sum(pair => pair.Value));
            MajorityDeductionCalcFactory.Dispose(calc);

            IMinorityDeductionCalc minorityDeductionCalc = MinorityDeductionCalcFactory.Create(executedProgram);
            // Each entry maps a deduction type to its count. AddRange enumerates the Select
            // immediately, so every value is computed before the calculator is disposed below.
            values.AddRange(executedProgram.Deductions.Select(pair => minorityDeductionCalc.CalculateDeduction(pair.Value, pair.Key)));
            MinorityDeductionCalcFactory.Dispose(minorityDeductionCalc);

            return values;
        }
    }
}
