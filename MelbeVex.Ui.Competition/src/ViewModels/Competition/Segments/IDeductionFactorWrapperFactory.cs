namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    using Castle.Windsor;
    using global::ServiceContracts.Events.Segments;

    /// <summary>   Interface for deduction factor wrapper factory. </summary>
    public interface IDeductionFactorWrapperFactory
    {
        /// <summary>   Creates a new DeductionFactorWrapper. </summary>
        ///
        /// <param name="deductionFactor">   The deduction factor. </param>
        ///
        /// <returns>   The new DeductionFactorWrapper. </returns>
        DeductionFactorWrapper Create(DeductionFactorDto deductionFactor);

        /// <summary>   Releases the given wrapper. </summary>
        ///
        /// <param name="wrapper">  The wrapper. </param>
        void Dispose(DeductionFactorWrapper wrapper);
    }
}
