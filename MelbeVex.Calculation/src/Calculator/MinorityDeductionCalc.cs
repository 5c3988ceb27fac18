/*
 * Converts minority deductions between an occurrence count and a point value for the segment of
 * one executed program. Each method looks up the segment's deduction factor or category rule
 * through a factory and hands it back right after reading the value. For falls in categories whose
 * rule enables it, the weight grows per occurrence (1, 1, 2, 2, then 3 each); otherwise every
 * occurrence weighs one factor. CalculateCount inverts CalculateDeduction, and
 * CalculateFallsOutDeduction builds on it by subtracting the units' fall-ins.
 */
using System;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator
{
    public class MinorityDeductionCalc : IMinorityDeductionCalc
    {
        private readonly ExecutedProgram _executedProgram;

        public ICategoryRuleFactory CategoryRuleFactory { get; set; }
        public IDeductionFactory DeductionFactory { get; set; }
        
        public MinorityDeductionCalc(ExecutedProgram executedProgram)
        {
            _executedProgram = executedProgram;
        }

        /// <summary>
        /// Inverts CalculateDeduction: the value divided by the factor gives weight units, and the
        /// loop counts occurrences until their summed weights reach it. For example, value 6 with
        /// factor 1 gives weights 1+1+2+2 = 6, so 4; a value between two sums rounds up.
        /// </summary>
        public int CalculateCount(decimal deductionValue, DeductionType deductionType)
        {
            Segment segment = _executedProgram.Result.ParentSegment;
            bool deductionCalculationTypeFromCategory = CanCalculate(segment.ParentCategory, deductionType);
            int calculationCounter = 0;
            int value = 0;

            IDeduction deductionFor = DeductionFactory.FindDeductionsFor(segment);
            decimal deductionFactor = deductionFor.GetDeductionFactor(deductionType);
            DeductionFactory.Dispose(deductionFor);

            // A factor of zero or less yields a count of zero, so the loop is skipped.
            decimal deductionCount = deductionFactor > 0 ? deductionValue / deductionFactor : 0;

            while (value < deductionCount)
            {
                calculationCounter++;

                if (deductionCalculationTypeFromCategory == false)
                {
                    value++;
                }
                else if (calculationCounter <= 2)
                {
                    value++;
                }
                else if (calculationCounter <= 4)
                {
                    value = value + 2;
                }
                else
                {
                    value = value + 3;
                }
            }

            return calculationCounter;
        }

        public decimal CalculateDeduction(decimal deductionCount, DeductionType deductionType)
        {
            Segment segment = _executedProgram.Result.ParentSegment;
            decimal deductionValue = 0m;
            int count = 1;

            IDeduction deductionFor = DeductionFactory.FindDeductionsFor(segment);
            decimal deductionFactor = deductionFor.GetDeductionFactor(deductionType);
            DeductionFactory.Dispose(deductionFor);

            if (CanCalculate(segment.ParentCategory, deductionType) == false)
            {
                return Round(deductionCount * deductionFactor);
            }

            // Only whole i up to deductionCount run, so a fractional count is effectively floored;
            // 3 falls at factor 1 add 1+1+2 = 4.00.
            for (int i = 1; i <= deductionCount; i++)
            {
                deductionValue += count;
                // The weight steps up after every second occurrence and stops at 3.
                if (i % 2 == 0)
                {
                    if (count < 3)
                    {
                        count++;
                    }
                }
            }

            return Round(deductionValue * deductionFactor);
        }

        public int CalculateFallsInDeduction()
        {
            return _executedProgram.Units.Sum(unit => unit.FallIn);
        }
        
        public int CalculateFallsOutDeduction(decimal deductionValue, DeductionType deductionType)
        {
            int numberOfDeductions = CalculateCount(deductionValue, deductionType);
            int numberOfFallInDeductions = CalculateFallsInDeduction();

            // When the category rule disables fall-ins, all counted occurrences are returned
            // without subtraction.
            if (DisableFallIn())
            {
                return numberOfDeductions;
            }

            return numberOfDeductions - numberOfFallInDeductions;
        }

        public bool DisableFallIn()
        {
            Segment segment = _executedProgram.Result.ParentSegment;
            ICategoryRule rule = CategoryRuleFactory.FindRuleFrom(segment.ParentCategory);
            bool value = rule.GetDisableFallInDeduction();
            CategoryRuleFactory.Dispose(rule);

            return value;
        }

        private bool CanCalculate(Category category, DeductionType deductionType)
        {
            ICategoryRule rule = CategoryRuleFactory.FindRuleFrom(category);

            bool value = rule.GetCalculateFallDeduction();

            CategoryRuleFactory.Dispose(rule);

            // Only Falls can use the progressive scale, and only when the category rule allows it.
            return deductionType == DeductionType.Falls && value;
        }

        private static decimal Round(decimal value)
        {
            // Rounds to two decimals with midpoints away from zero, so 1.125 becomes 1.13.
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }
    }
}
