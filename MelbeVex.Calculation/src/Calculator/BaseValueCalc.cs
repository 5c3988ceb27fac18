/*
 * Computes the base value without bonus for one named element in the given segment. The name is
 * wrapped in a one-unit list, the unit calculator factory builds calculators for it, and the first
 * calculator supplies the value. The rule object and the calculator list are both handed back to
 * their factories before the value is returned.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Calculation.Calculator.ExecutedPrograms;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator
{
    public class BaseValueCalc : IBaseValueCalc
    {
        private readonly Segment _segment;
        private readonly IUnitCalcFactory _unitCalcFactory;

        /// <summary>
        /// This is assigned after construction and must be set before
        /// CalculateBaseValueWithoutBonus runs, since that method calls it without a null check.
        /// </summary>
        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        public BaseValueCalc(Segment segment, IUnitCalcFactory unitCalcFactory)
        {
            _segment = segment;
            _unitCalcFactory = unitCalcFactory;
        }

        public decimal CalculateBaseValueWithoutBonus(string elementName)
        {
            var executedUnits = new List<Unit>
                                    {
                                        new Unit {ElementName = elementName}
                                    };
            var ruleObject = SegmentRuleFactory.FindRuleFrom(_segment);
            var unitCalcList = _unitCalcFactory.GetUnitCalculatorsFor(executedUnits);
            var firstOrDefault = unitCalcList.FirstOrDefault();
            decimal returnValue;
            // If the factory yields no calculator for the element, the result is zero instead of
            // an error.
            if (firstOrDefault == null)
                returnValue = decimal.Zero;
            else
                returnValue = firstOrDefault.GetBaseValueWithoutBonus();

            SegmentRuleFactory.Dispose(ruleObject);
            _unitCalcFactory.Dispose(unitCalcList);

            return returnValue;
        }
    }
}
