using System;
using MelbeVex.Calculation.Calculator.ExecutedPrograms.Units;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    /// <summary>
    ///     Calculate the score of a <see cref="Unit" />.
    /// </summary>
    public class UnitCalcSinglesAndPairs : UnitCalcBase
    {
        private readonly IList<IPerformedElement> _elements;
        private readonly bool _isSecondHalf;
        private readonly decimal _repetitionFactor;
        private readonly decimal _secondHalfBonusFactor;
        private readonly decimal _sequenceFactor;
        private readonly TrimmedMean _trimmedMean;
        private readonly string _unitName;

        /// <see cref="ExecutedProgramCalc.TrimmedMean" />.
        public ITrimmedMean TrimmedMean { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="unitCalcParameter">
        ///     <see cref="UnitCalcParameter" />.
        /// </param>
        public UnitCalcSinglesAndPairs(UnitCalcParameter unitCalcParameter)
        {
            _elements = unitCalcParameter.Elements;
            _unitName = unitCalcParameter.UnitName;
            _trimmedMean = unitCalcParameter.TrimmedMean;
            _isSecondHalf = unitCalcParameter.IsSecondHalf;
            _secondHalfBonusFactor = unitCalcParameter.SecondHalfBonusFactor;
            _repetitionFactor = unitCalcParameter.RepetitionFactor;
            // All segment rule factors are kept, but they are applied only when the base value is
            // calculated with factors.
            _sequenceFactor = unitCalcParameter.SequenceFactor;
        }

        /// <see cref="UnitCalcBase.GetBaseValue" />
        public override decimal GetBaseValue()
        {
            // The default argument of true applies the second-half and repetition or sequence
            // factors.
            return CalculateBaseValue();
        }

        /// <see cref="UnitCalcBase.GetBaseValueWithoutBonus" />
        public override decimal GetBaseValueWithoutBonus()
        {
            // This returns the raw sum of element base values, with neither factor applied.
            return CalculateBaseValue(false);
        }

        /// <see cref="UnitCalcBase.GetBonus" />
        public override decimal GetBonus()
        {
            return GetElementBonus();
        }

        /// <see cref="UnitCalcBase.GetGoeScores(GradeOfExecution?[])" />
        public override IList<decimal> GetGoeScores(params GradeOfExecution?[] gradeOfExecutions)
        {
            return GetGoeScores(gradeOfExecutions, _elements);
        }

        /// <see cref="UnitCalcBase.GetScoreFor(GradeOfExecution?[])" />
        public override decimal GetScoreFor(params GradeOfExecution?[] gradeOfExecutions)
        {
            // By default the second-half bonus is applied.
            return GetScoreFor(true, gradeOfExecutions);
        }

        /// <see cref="UnitCalcBase.GetScoreFor(bool, GradeOfExecution?[])" />
        public override decimal GetScoreFor(bool useSecondHalfBonus, params GradeOfExecution?[] gradeOfExecutions)
        {
            return GetScore(useSecondHalfBonus, gradeOfExecutions);
        }

        /// <see cref="IUnitCalc.GetTrimmedAverageFor(GradeOfExecution?[])" />
        public override decimal GetTrimmedAverageFor(params GradeOfExecution?[] gradeOfExecutions)
        {
            var goeScores = GetGoeScores(gradeOfExecutions, _elements);

            return TrimmedMean.TrimmedAverage(goeScores, _trimmedMean);
        }

        /// <see cref="IUnitCalc.GetUntrimmedAverageFor(GradeOfExecution?[])" />
        public override decimal GetUntrimmedAverageFor(params GradeOfExecution?[] gradeOfExecutions)
        {
            var goeScores = GetGoeScores(gradeOfExecutions, _elements);

            return TrimmedMean.UntrimmedAverage(goeScores);
        }

        /// <summary>
        ///     Calculate the base value of the mark.
        /// </summary>
        /// <param name="useFactor">
        ///     True, if the calculation has to be done with factors; false, otherwise.
        /// </param>
        /// <returns>Base value of the mark.</returns>
        private decimal CalculateBaseValue(bool useFactor = true)
        {
            var baseValue = CalculateBaseValue(_elements);

            // The second-half credit applies only to units that contain a jump and is rounded
            // before the next factor, e.g. 5.9 × 1.1 = 6.49.
            if (useFactor && _isSecondHalf && UnitContainsJumpElement())
            {
                baseValue = Round(baseValue * _secondHalfBonusFactor);
            }

            if (useFactor)
            {
                // Rounding happens again after the repetition or sequence factor, so the order
                // matters, e.g. 6.49 × 0.7 = 4.543, which rounds to 4.54.
                baseValue = Round(baseValue * GetFactor());
            }

            return baseValue;
        }

        /// <summary>
        ///     Get the element bonus for bonus elements.
        /// </summary>
        /// <returns>Bonus for the used element, if is a bonus element; 0, otherwise.</returns>
        private decimal GetElementBonus()
        {
            decimal bonus = 0;

            // Dots and commas are stripped so that a name written as "b0.5" or "b0,5" is matched
            // as "b05". A null name becomes empty and gets no bonus.
            var elementCopy = _unitName?.Replace(".", string.Empty).Replace(",", string.Empty) ?? string.Empty;

            // Only jumps, death spirals, or names ending in a bonus marker can earn a bonus.
            if (!elementCopy.IsJumpElement() && !elementCopy.IsDeathSpiral() && !elementCopy.EndsWith("b05") &&
                !elementCopy.EndsWith("b1") && !elementCopy.EndsWith("b2") && !elementCopy.EndsWith("b3"))
            {
                return bonus;
            }

            // A half point is added once if "b05" appears anywhere, before it is removed.
            if (elementCopy.Contains("b05"))
            {
                bonus += 0.5m;
            }

            // Markers are expanded to one 'b' per point so that counting 'b' gives the bonus.
            // Every other 'b' in the name also counts.
            elementCopy = elementCopy.Replace("b05", string.Empty).Replace("b1", "b").Replace("b2", "bb")
                .Replace("b3", "bbb");

            bonus += elementCopy.ToCharArray().Count(character => character == 'b');

            return bonus;
        }

        /// <summary>
        ///     Get the repetition or sequence factor of the given unit.
        /// </summary>
        /// <returns>Repetition or Sequence factor. If not repetition nor sequence = 1</returns>
        private decimal GetFactor()
        {
            // Repetition is checked first and wins if a name carries both the repetition and the
            // sequence flag.
            if (UnitContainsRepetition())
            {
                return _repetitionFactor;
            }

            if (UnitContainsSequence())
            {
                return _sequenceFactor;
            }

            return 1.0m;
        }

        /// <summary>
        ///     Get the score for the given grade of executions.
        /// </summary>
        /// <param name="useSecondHalfBonus">
        ///     True, if the calculation has to be done with second half bonus factors allowed; false,
        ///     otherwise.
        /// </param>
        /// <param name="gradeOfExecutions">
        ///     <see cref="GradeOfExecution" />.
        /// </param>
        /// <returns>Score for the given grade of executions.</returns>
        private decimal GetScore(bool useSecondHalfBonus, params GradeOfExecution?[] gradeOfExecutions)
        {
            // When useSecondHalfBonus is false, all factors are skipped, including repetition and
            // sequence, not only the second-half credit.
            var settedBaseValue = CalculateBaseValue(useSecondHalfBonus);

            // A zero base value short-circuits the result, so the element bonus is not added
            // either.
            if (settedBaseValue == 0)
            {
                return settedBaseValue;
            }

            var goeScores = GetGoeScores(gradeOfExecutions);

            var elementBonus = GetElementBonus();

            // Score = trimmed GOE average + factored base value + element bonus, e.g. 0.8 + 6.49 +
            // 1 = 8.29. The sum itself is not rounded.
            return TrimmedMean.TrimmedAverage(goeScores, _trimmedMean) + settedBaseValue + elementBonus;
        }

        /// <summary>
        ///     Returns a number that is rounded to the nearest two digit.
        /// </summary>
        /// <param name="value">Number that should be rounded.</param>
        /// <returns>Number that is rounded to two digits.</returns>
        private static decimal Round(decimal value)
        {
            // AwayFromZero rounds a midpoint such as 2.345 up to 2.35, where banker's rounding
            // would give 2.34.
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        ///     Check if the unit has a jump element.
        /// </summary>
        /// <returns>True, if the given unit has a jump element; false, otherwise.</returns>
        private bool UnitContainsJumpElement()
        {
            // A single jump anywhere in the unit is enough to qualify the whole unit for
            // second-half credit.
            return _elements.Any(executedElement => executedElement.Abbreviation.IsJumpElement());
        }

        /// <summary>
        ///     Check if the given unit contains <see cref="RepetitionFlag" />.
        /// </summary>
        /// <returns>
        ///     True, if <see cref="RepetitionFlag" /> is available; false, otherwise.
        /// </returns>
        private bool UnitContainsRepetition()
        {
            return _unitName?.HasRepetitionFlag() ?? false;
        }

        /// <summary>
        ///     Check if the given unit contains <see cref="JumpSequenceFlag" />.
        /// </summary>
        /// <returns>
        ///     True, if <see cref="JumpSequenceFlag" /> is available; false, otherwise.
        /// </returns>
        private bool UnitContainsSequence()
        {
            return _unitName?.IsJumpSequence() ?? false;
        }
    }
}
