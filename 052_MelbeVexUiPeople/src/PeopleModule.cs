using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.People.Navigation;
using Prism.Modularity;

namespace MelbeVex.Ui.People
{
    /// <summary>
    /// Adds the basic data screens for people, couples, teams and synchronized teams to the
    /// navigation.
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

        public void Initialize()
        {
            NavigationProvider.AddMenuItem(PeopleMenuItemFactory.CreatePeople());
            NavigationProvider.AddMenuItem(PeopleMenuItemFactory.CreateCouples());
            NavigationProvider.AddMenuItem(PeopleMenuItemFactory.CreateTeam());
            NavigationProvider.AddMenuItem(PeopleMenuItemFactory.CreateSynchronizedTeam());
        }
    }
}
