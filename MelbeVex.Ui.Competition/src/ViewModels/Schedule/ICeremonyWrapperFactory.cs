namespace MelbeVex.Ui.Competition.ViewModels.Schedule
{
    using Castle.Windsor;
    using ServiceContracts.Events.Ceremony;

    /// <summary>   Interface for ceremony wrapper factory. </summary>
    public interface ICeremonyWrapperFactory
    {
        /// <summary>   Creates a new CeremonyWrapper. </summary>
        ///
        /// <param name="item">     The item. </param>
        ///
        /// <returns>   The new CeremonyWrapper. </returns>
        CeremonyWrapper Create(CeremonyDto item);

        /// <summary>   Releases the given wrapper. </summary>
        ///
        /// <param name="wrapper">  The wrapper. </param>
        void Dispose(CeremonyWrapper wrapper);
    }
}
