/*
 * Scores a synchronized skating unit from the elements and trim setting supplied in its
 * UnitCalcParameter. The base value comes from the base class over those elements, with no bonus
 * added, and the score is the trimmed average of the grade-of-execution scores plus that base
 * value. The TrimmedMean property does the averaging and must be assigned before any averaging or
 * scoring call.
 */
using System.Collections.Generic;
using MelbeVex.Calculation.Calculator.ExecutedPrograms.Units;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    public class UnitCalcSynchronizedSkating : UnitCalcBase
    {
        private readonly IList<IPerformedElement> _elements;
        /// <summary>
        /// Trim setting passed as the second argument of TrimmedAverage; it is separate from the
        /// TrimmedMean property that performs the calculation.
        /// </summary>
        private readonly TrimmedMean _trimmedMean;
        
        /// <summary>
        /// The constructor does not set this property; both averaging methods dereference it, and
        /// so does GetScoreFor whenever the base value is nonzero.
        /// </summary>
        public ITrimmedMean TrimmedMean { get; set; }

        public UnitCalcSynchronizedSkating(UnitCalcParameter unitCalcParameter)
        {
            _elements = unitCalcParameter.Elements;
            _trimmedMean = unitCalcParameter.TrimmedMean;
         }

        public override decimal GetBaseValue()
        {
            return GetBaseValueWithoutBonus();
        }

        public override decimal GetBaseValueWithoutBonus()
        {
            return CalculateBaseValue(_elements);
        }

        public override decimal GetBonus()
        {
            // SS has no bonus in this implementation.
            return decimal.Zero;
        }

        public override IList<decimal> GetGoeScores(params Infrastructure.DomainModel.Performance.GradeOfExecution?[] gradeOfExecutions)
        {
            return GetGoeScores(gradeOfExecutions, _elements);
        }

        public override decimal GetScoreFor(params Infrastructure.DomainModel.Performance.GradeOfExecution?[] gradeOfExecutions)
        {
            return GetScore(gradeOfExecutions);
        }

        public override decimal GetScoreFor(bool useSecondHalfBonus, params Infrastructure.DomainModel.Performance.GradeOfExecution?[] gradeOfExecutions)
        {
            // The second-half flag is ignored, so both GetScoreFor overloads return the same
            // score.
            return GetScoreFor(gradeOfExecutions);
        }

        public override decimal GetTrimmedAverageFor(params Infrastructure.DomainModel.Performance.GradeOfExecution?[] gradeOfExecutions)
        {
            var goeScores = GetGoeScores(gradeOfExecutions);
            return TrimmedMean.TrimmedAverage(goeScores, _trimmedMean);
        }

        public override decimal GetUntrimmedAverageFor(params Infrastructure.DomainModel.Performance.GradeOfExecution?[] gradeOfExecutions)
        {
            var goeScores = GetGoeScores(gradeOfExecutions);
            return TrimmedMean.UntrimmedAverage(goeScores);
        }

        private decimal GetScore(params Infrastructure.DomainModel.Performance.GradeOfExecution?[] gradeOfExecutions)
        {
            var baseValue = GetBaseValueWithoutBonus();
            // A zero base value returns zero at once, without evaluating any grades of execution;
            // otherwise, for example, a base of 5.00 with a trimmed GOE average of 0.40 gives
            // 5.40.
            if (baseValue == decimal.Zero)
            {
                return baseValue;
            }

            var goeScores = GetGoeScores(gradeOfExecutions);
            return TrimmedMean.TrimmedAverage(goeScores, _trimmedMean) + baseValue;
        }
    }
}
