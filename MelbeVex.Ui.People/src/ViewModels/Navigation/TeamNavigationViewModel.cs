/*
 * Menu entry for teams in the BasicData top-level menu, with Order 2 and its caption from
 * Properties.Teams; choosing it ignores the parameter and asks the Prism region manager to show
 * TeamsView in MainAreaRegion.
 */
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure.Properties;

namespace MelbeVex.Ui.People.ViewModels.Navigation
{
    public class TeamNavigationViewModel : NavigationViewModel
    {
        public TeamNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.Teams;
            TopLevel = TopLevelMenu.BasicData;
            Order = 2;
        }
        protected override void OnNavigate(object parameter) => RegionManager.RequestNavigate("MainAreaRegion", "TeamsView");
    }
}
