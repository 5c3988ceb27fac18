namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    using Castle.Windsor;
    using ServiceContracts.Events.Segments;

    /// <summary>   Interface for start list competitor view model factory. </summary>
    public interface IStartListCompetitorViewModelFactory
    {
        /// <summary>   Creates a new StartListCompetitorViewModel. </summary>
        ///
        /// <param name="competitor">   The competitor. </param>
        ///
        /// <returns>   The new StartListCompetitorViewModel. </returns>
        StartListCompetitorViewModel Create(StartListCompetitorDto competitor);

        /// <summary>   Releases the given viewModel. </summary>
        ///
        /// <param name="viewModel">    The viewModel to be released. </param>
        void Dispose(StartListCompetitorViewModel viewModel);
    }
}
