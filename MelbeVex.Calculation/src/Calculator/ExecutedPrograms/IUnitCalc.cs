/*
 * Contract for scoring a group of performed elements: base value with and without bonus, the bonus
 * alone, scores derived from grades of execution, and trimmed or untrimmed averages of those
 * scores.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    public interface IUnitCalc
    {
        decimal GetBaseValue();
        decimal GetBaseValueWithoutBonus();
        decimal GetBonus();
        IList<decimal> GetGoeScores(params GradeOfExecution?[] gradeOfExecutions);
        decimal GetScoreFor(params GradeOfExecution?[] gradeOfExecutions);
        /// <summary>
        /// Variant of GetScoreFor that also takes a flag for applying a second-half bonus.
        /// </summary>
        decimal GetScoreFor(bool useSecondHalfBonus, params GradeOfExecution?[] gradeOfExecutions);
        decimal GetTrimmedAverageFor(params GradeOfExecution?[] gradeOfExecutions);
        decimal GetUntrimmedAverageFor(params GradeOfExecution?[] gradeOfExecutions);
    }
}
