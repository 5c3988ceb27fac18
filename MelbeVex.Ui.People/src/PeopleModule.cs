using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.People.Navigation;
using MelbeVex.Ui.People.Views;
using Prism.Modularity;
using Prism.Regions;

namespace MelbeVex.Ui.People
{
    /// <summary>
    /// Adds the basic data screens for people, couples, teams and synchronized teams to the
    /// navigation, and the person editors to the people screen's tab region.
    /// </summary>
    [Module(ModuleName = "PeopleModule")]
    public class PeopleModule : IModule
    {
        /// <summary>
        /// Assigned by property injection after construction, so it is only used from Initialize
        /// onward.
        /// </summary>
        public INavigationProvider NavigationProvider { get; set; }

        public IPeopleNavigationViewModelFactory PeopleMenuItemFactory { get; set; }

        public IRegionManager RegionManager { get; set; }

        public void Initialize()
        {
            NavigationProvider.AddMenuItem(PeopleMenuItemFactory.CreatePeople());
            NavigationProvider.AddMenuItem(PeopleMenuItemFactory.CreateCouples());
            NavigationProvider.AddMenuItem(PeopleMenuItemFactory.CreateTeam());
            NavigationProvider.AddMenuItem(PeopleMenuItemFactory.CreateSynchronizedTeam());

            // The editors that follow the selected person; each view is bound to its view model's
            // single instance in the container. The university fields view is added by the people
            // view model for university competitions only.
            RegionManager.RegisterViewWithRegion("PeopleTabRegion", typeof(AccreditationView));
            RegionManager.RegisterViewWithRegion("PeopleTabRegion", typeof(CoachEditView));
            RegionManager.RegisterViewWithRegion("PeopleTabRegion", typeof(AdditionalNamesView));
            RegionManager.RegisterViewWithRegion("PeopleTabRegion", typeof(StatisticView));
            RegionManager.RegisterViewWithRegion("PeopleTabRegion", typeof(PerformanceDetailsView));
        }
    }
}
