using MelbeVex.Ui.Competition.Navigation;
using MelbeVex.Ui.Competition.Views.Competition;
using MelbeVex.Ui.Competition.Views.Competition.Segments;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Navigation;
using Prism.Modularity;
using Prism.Regions;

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

        public IRegionManager RegionManager { get; set; }

        public void Initialize()
        {
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateScheduleItem());
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateEntriesItem());
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateOfficialsItem());
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateStartListItem());
            NavigationProvider.AddMenuItem(CompetitionMenuItemFactory.CreateTimeScheduleItem());

            // The clear buttons join the global actions of the competition and segment screens.
            RegionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionGlobalActionsItems, typeof(ClearCompetitionButtonView));
            RegionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionGlobalActionsItems, typeof(ClearSegmentButtonView));
        }
    }
}
