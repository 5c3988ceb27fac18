/*
 * Adds a Clubs entry with order 5 under the Basic Data top-level menu; choosing it shows ClubsView
 * in the main area region.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using MelbeVex.Ui.Infrastructure.Navigation;

namespace MelbeVex.Ui.Settings.ViewModels.Navigation
{
    public class ClubsNavigationViewModel : NavigationViewModel
    {
        public ClubsNavigationViewModel (IEventAggregator eventAggregator) : base (eventAggregator)
        {
            Name = Properties.Resources.Clubs;
            TopLevel = TopLevelMenu.BasicData;
            Order = 5;
        }

        protected override void OnNavigate (object parameter)
        {
            RegionManager.RequestNavigate ("MainAreaRegion", "ClubsView");
        }
    }
}
