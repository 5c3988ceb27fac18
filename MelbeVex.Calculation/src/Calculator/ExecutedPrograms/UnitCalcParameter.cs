using MelbeVex.Calculation.Calculator.ExecutedPrograms.Units;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Collections.Generic;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    /// <summary>
    ///     Parameter to calculate a <see cref="Unit" />.
    /// </summary>
    public class UnitCalcParameter
    {
        #region Properties

        /// <summary>
        ///     List of <see cref="IPerformedElement" />.
        /// </summary>
        public IList<IPerformedElement> Elements { get; set; }

        /// <summary>
        ///     If the unit is done in the second half. True, if second half; false, otherwise.
        /// </summary>
        public bool IsSecondHalf { get; set; }

        /// <summary>
        ///     The factor applied to the base value of a repeated unit.
        /// </summary>
        public decimal RepetitionFactor { get; set; }

        /// <summary>
        ///     The factor applied to the base value of a jump unit done in the second half.
        /// </summary>
        public decimal SecondHalfBonusFactor { get; set; }

        /// <summary>
        ///     The factor applied to the base value of a jump sequence.
        /// </summary>
        public decimal SequenceFactor { get; set; }

        /// <summary>
        ///     The mean trimming rule of the competition.
        /// </summary>
        public TrimmedMean TrimmedMean { get; set; }

        /// <summary>
        ///     Name of the <see cref="Unit" />.
        /// </summary>
        public string UnitName { get; set; }

        #endregion Properties
    }
}
