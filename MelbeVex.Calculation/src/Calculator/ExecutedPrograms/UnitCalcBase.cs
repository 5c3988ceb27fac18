using System;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Calculation.Calculator.ExecutedPrograms.Units;
using System.Collections.Generic;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    /// <summary>
    ///     Calculate the score of a <see cref="Unit" />.
    /// </summary>
    public abstract class UnitCalcBase : IUnitCalc
    {
        #region Methods

        /// <see cref="IUnitCalc.GetBaseValue" />
        public abstract decimal GetBaseValue();

        /// <see cref="IUnitCalc.GetBaseValueWithoutBonus" />
        public abstract decimal GetBaseValueWithoutBonus();

        /// <see cref="IUnitCalc.GetBonus" />
        public abstract decimal GetBonus();

        /// <see cref="IUnitCalc.GetGoeScores(GradeOfExecution?[])" />
        public abstract IList<decimal> GetGoeScores(params GradeOfExecution?[] gradeOfExecutions);

        /// <see cref="IUnitCalc.GetScoreFor(GradeOfExecution?[])" />
        public abstract decimal GetScoreFor(params GradeOfExecution?[] gradeOfExecutions);

        /// <see cref="IUnitCalc.GetScoreFor(bool, GradeOfExecution?[])" />
        public abstract decimal GetScoreFor(bool useSecondHalfBonus, params GradeOfExecution?[] gradeOfExecutions);

        /// <see cref="IUnitCalc.GetTrimmedAverageFor(GradeOfExecution?[])" />
        public abstract decimal GetTrimmedAverageFor(params GradeOfExecution?[] gradeOfExecutions);

        /// <see cref="IUnitCalc.GetUntrimmedAverageFor(GradeOfExecution?[])" />
        public abstract decimal GetUntrimmedAverageFor(params GradeOfExecution?[] gradeOfExecutions);

        /// <summary>
        ///     Get the base value of the given <see cref="IPerformedElement" />.
        /// </summary>
        /// <param name="elements"><see cref="IPerformedElement" />.</param>
        /// <returns>Base value of the elements.</returns>
        protected decimal CalculateBaseValue(IList<IPerformedElement> elements)
        {
            // Each element's own base value is summed as it stands, so no factor or bonus is
            // applied here; an empty list gives 0.
            return elements.Sum(element => element.GetBaseValue());
        }

        /// <summary>
        ///     Get all the GOE score values of the given GOE.
        /// </summary>
        /// <param name="gradeOfExecutions"><see cref="GradeOfExecution" /></param>
        /// <param name="elements"><see cref="IPerformedElement" /></param>
        /// <returns>Goe value of the given GOE.</returns>
        protected List<decimal> GetGoeScores(IEnumerable<GradeOfExecution?> gradeOfExecutions,
            IList<IPerformedElement> elements)
        {
            // One score is produced per judge's grade, in the same order as the input, so the
            // result lines up with the judges even where a grade is null.
            return gradeOfExecutions.Select(gradeOfExecution => CalculateGoeValue(gradeOfExecution, elements)).ToList();
        }

        /// <summary>
        ///     Calculate the Goe score of the biggest element.
        /// </summary>
        /// <param name="gradeOfExecution"><see cref="GradeOfExecution" /></param>
        /// <param name="elements">List of <see cref="IPerformedElement" />.</param>
        /// <returns>Goe score value of biggest element.</returns>
        private static decimal CalculateGoeValue(GradeOfExecution? gradeOfExecution, IList<IPerformedElement> elements)
        {
            // Aggregate throws on an empty sequence, so an empty unit must be caught here and
            // scores 0 for every judge.
            if (!elements.Any())
            {
                return 0;
            }

            // The element with the higher base value wins; on a tie, the one whose score for this
            // grade has the larger magnitude wins, and an equal magnitude keeps the later element.
            // For example, base values 3.3 and 3.3 with scores -0.66 and 0.33 pick the first
            // element.
            var biggestElement = elements.Aggregate((element1, element2) => element1.GetBaseValue() == element2.GetBaseValue()
                ? Math.Abs(element1.GetScoreOf(gradeOfExecution)) >
                  Math.Abs(element2.GetScoreOf(gradeOfExecution))
                    ? element1
                    : element2
                : element1.GetBaseValue() > element2.GetBaseValue()
                    ? element1
                    : element2);

            // Only the chosen element's score counts, so the other elements in a combination add
            // nothing to this judge's mark.
            return biggestElement.GetScoreOf(gradeOfExecution);
        }

        #endregion Methods
    }
}
