using MelbeVex.Calculation.Calculator.ExecutedPrograms.Units;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    /// <summary>
    ///     Calculate the score of an Dance <see cref="Unit" />.
    /// </summary>
    public class UnitCalcIceDance : UnitCalcBase
    {
        /// <summary>
        /// Fields are taken from the parameter at construction. The second-half, repetition and
        /// sequence values are ignored in ice dance.
        /// </summary>
        private readonly IList<IPerformedElement> _elements;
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
        public UnitCalcIceDance(UnitCalcParameter unitCalcParameter)
        {
            _elements = unitCalcParameter.Elements;
            _unitName = unitCalcParameter.UnitName;
            _trimmedMean = unitCalcParameter.TrimmedMean;
        }

        /// <see cref="UnitCalcBase.GetBaseValue" />
        public override decimal GetBaseValue()
        {
            // Ice dance has no bonus, so the base value and the base value without bonus are the
            // same.
            return GetBaseValueWithoutBonus();
        }

        /// <see cref="UnitCalcBase.GetBaseValueWithoutBonus" />
        public override decimal GetBaseValueWithoutBonus()
        {
            // Lift combinations and lady/man combinations add up all element base values; other
            // units use CalculateBaseValue in the base class.
            if (CheckSumOfBaseValueAndGoeScore())
            {
                return CalculateBaseValueSumAll();
            }

            return CalculateBaseValue(_elements);
        }

        /// <see cref="UnitCalcBase.GetBonus" />
        public override decimal GetBonus()
        {
            return 0;
        }

        /// <see cref="UnitCalcBase.GetGoeScores(GradeOfExecution?[])" />
        public override IList<decimal> GetGoeScores(params GradeOfExecution?[] gradeOfExecutions)
        {
            if (CheckSumOfBaseValueAndGoeScore())
            {
                // For summed units, each judge's mark is the sum over all elements, not just the
                // largest one.
                return GetGoeScoresSumAll(gradeOfExecutions);
            }

            return GetGoeScores(gradeOfExecutions, _elements);
        }

        /// <see cref="UnitCalcBase.GetScoreFor(GradeOfExecution?[])" />
        public override decimal GetScoreFor(params GradeOfExecution?[] gradeOfExecutions)
        {
            return GetScore(gradeOfExecutions);
        }

        /// <see cref="UnitCalcBase.GetScoreFor(bool, GradeOfExecution?[])" />
        public override decimal GetScoreFor(bool useSecondHalfBonus, params GradeOfExecution?[] gradeOfExecutions)
        {
            // The second-half flag is ignored, so both overloads return the same score.
            return GetScoreFor(gradeOfExecutions);
        }

        /// <see cref="IUnitCalc.GetTrimmedAverageFor(GradeOfExecution?[])" />
        public override decimal GetTrimmedAverageFor(params GradeOfExecution?[] gradeOfExecutions)
        {
            var goeScores = GetGoeScores(gradeOfExecutions);

            // _trimmedMean picks the trimming rule, while the TrimmedMean property performs the
            // averaging.
            return TrimmedMean.TrimmedAverage(goeScores, _trimmedMean);
        }

        /// <see cref="IUnitCalc.GetUntrimmedAverageFor(GradeOfExecution?[])" />
        public override decimal GetUntrimmedAverageFor(params GradeOfExecution?[] gradeOfExecutions)
        {
            var goeScores = GetGoeScores(gradeOfExecutions);

            return TrimmedMean.UntrimmedAverage(goeScores);
        }

        /// <summary>
        ///     Calculate the base value of the mark.
        /// </summary>
        /// <returns>Base value of the mark.</returns>
        private decimal CalculateBaseValueSumAll()
        {
            return _elements.Sum(element => element.GetBaseValue());
        }

        /// <summary>
        ///     Check if the unit is a lift combination or a lady/man combination, whose values are summed up.
        /// </summary>
        private bool CheckSumOfBaseValueAndGoeScore()
        {
            return _unitName.IsLiftCombination() || _unitName.IsCombinationLadyMan();
        }

        /// <summary>
        ///     Get all the Goe score values.
        /// </summary>
        /// <param name="gradeOfExecution"><see cref="GradeOfExecution" />.</param>
        /// <returns>Goe score of each grade of execution.</returns>
        private List<decimal> GetGoeScoresSumAll(IEnumerable<GradeOfExecution?> gradeOfExecution)
        {
            return gradeOfExecution.Select(GetSumOfGoeScores).ToList();
        }

        /// <summary>
        ///     Get the score for the given grade of executions.
        /// </summary>
        /// <param name="gradeOfExecutions">
        ///     <see cref="GradeOfExecution" />.
        /// </param>
        /// <returns>Score for the given grade of executions.</returns>
        private decimal GetScore(params GradeOfExecution?[] gradeOfExecutions)
        {
            var baseValue = GetBaseValueWithoutBonus();

            // A unit with no base value, for example one whose elements were all dropped, scores 0
            // regardless of the judges' marks.
            if (baseValue == 0)
            {
                return 0;
            }

            var goeScores = GetGoeScores(gradeOfExecutions);

            // Score = trimmed average of the judges' scores + base value, e.g. 0.5 + 4.0 = 4.5.
            return TrimmedMean.TrimmedAverage(goeScores, _trimmedMean) + baseValue;
        }

        /// <summary>
        ///     Get the sum of the goe scores for the given grade of execution.
        /// </summary>
        /// <param name="gradeOfExecution">
        ///     <see cref="GradeOfExecution" />.
        /// </param>
        /// <returns>Sum of the goe scores.</returns>
        private decimal GetSumOfGoeScores(GradeOfExecution? gradeOfExecution)
        {
            // Each element is scored against the same judge's grade and the results are summed,
            // e.g. 0.6 + 0.4 = 1.0.
            return _elements.Sum(element => element.GetScoreOf(gradeOfExecution));
        }
    }
}
