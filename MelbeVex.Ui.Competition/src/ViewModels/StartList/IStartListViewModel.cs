namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    using System.Collections.ObjectModel;

    /// <summary>   Interface for start list view model. </summary>
    public interface IStartListViewModel
    {
        /// <summary>   Gets the tie candidates. </summary>
        ///
        /// <value> The tie candidates. </value>
        ObservableCollection<StartListCompetitorViewModel> TieCandidates { get; }
    }
}
