/*
 * Menu entry for synchronized teams in the BasicData top-level menu, with Order 3 and its caption
 * from Properties.SynchronizedTeams; choosing it ignores the parameter and asks the Prism region
 * manager to show SynchronizedTeamsView in MainAreaRegion.
 */
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure.Properties;

namespace MelbeVex.Ui.People.ViewModels.Navigation
{
    public class SynchronizedTeamNavigationViewModel : NavigationViewModel
    {
        public SynchronizedTeamNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.SynchronizedTeams;
            TopLevel = TopLevelMenu.BasicData;
            Order = 3;
        }
        protected override void OnNavigate(object parameter) => RegionManager.RequestNavigate("MainAreaRegion", "SynchronizedTeamsView");
    }
}
