/*
 * One executed element as the unit calculators see it: an abbreviation, a base value, and the
 * score that results from a single optional grade of execution.
 */
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms.Units
{
    public interface IPerformedElement
    {
        string Abbreviation { get; }
        decimal GetBaseValue();
        decimal GetScoreOf(GradeOfExecution? gradeOfExecution);
    }
}
