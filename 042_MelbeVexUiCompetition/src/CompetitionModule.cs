using MelbeVex.Ui.Competition.Navigation;
using MelbeVex.Ui.Infrastructure.Navigation;
using Prism.Modularity;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Adds the event data screens (schedule, entries, officials, starting order, time schedule)
    /// to the navigation; the screens themselves are reached by navigation to their views.
    /// </summary>
    [Module(ModuleName = "CompetitionModule")]
    public class CompetitionModule : IModule
    {
        /// <summary>
        /// Assigned by property injection after construction, so it is only used from Initialize
        /// onward.
        /// </summary>
        public INavigationProvider NavigationProvider { get; set; }

        public ICompetitionNavigationViewModelFactory CompetitionMenuItemFactory { get; set; }

        public void Initialize()
        {
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateScheduleItem());
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateEntriesItem());
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateOfficialsItem());
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateStartListItem());
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateTimeScheduleItem());
        }
    }
}
