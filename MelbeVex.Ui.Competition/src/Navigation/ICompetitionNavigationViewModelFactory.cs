using MelbeVex.Ui.Competition.ViewModels.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;

namespace MelbeVex.Ui.Competition.Navigation
{
    /// <summary>
    /// Interface for a factory to create navigation models
    /// </summary>
    public interface ICompetitionNavigationViewModelFactory
    {
        /// <summary>
        /// Create schedule navitation model
        /// </summary>
        /// <returns>Schedule navitation model</returns>
        ScheduleNavigationViewModel CreateScheduleItem();
        /// <summary>
        /// Create official navitation model
        /// </summary>
        /// <returns>Official navitation model</returns>
        OfficialsNavigationViewModel CreateOfficialsItem();
        /// <summary>
        /// Create startlist navitation model
        /// </summary>
        /// <returns>Startlist navitation model</returns>
        StartListNavigationViewModel CreateStartListItem();
        /// <summary>
        /// Create entry navitation model
        /// </summary>
        /// <returns>Entry navitation model</returns>
        EntriesNavigationViewModel CreateEntriesItem();
        /// <summary>
        /// Create Time schedule navitation model
        /// </summary>
        /// <returns>Time schedule navitation model</returns>
        TimeScheduleNavigationViewModel CreateTimeScheduleItem();
        /// <summary>
        /// Dispose the navigation view model
        /// </summary>
        /// <param name="topMenuItem">Navigation view model</param>
        void Dispose(NavigationViewModel topMenuItem);
    }
}
