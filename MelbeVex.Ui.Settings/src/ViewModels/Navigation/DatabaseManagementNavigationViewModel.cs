/*
 * Adds a Database Management entry with order 4 under the Settings top-level menu; choosing it
 * shows DatabaseManagementView in the main area region.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using MelbeVex.Ui.Infrastructure.Navigation;

namespace MelbeVex.Ui.Settings.ViewModels.Navigation
{
    public class DatabaseManagementNavigationViewModel : NavigationViewModel
    {
        public DatabaseManagementNavigationViewModel (IEventAggregator eventAggregator) : base (eventAggregator)
        {
            Name = Properties.Resources.DatabaseManagement;
            TopLevel = TopLevelMenu.Settings;
            Order = 4;
        }

        protected override void OnNavigate (object parameter)
        {
            RegionManager.RequestNavigate ("MainAreaRegion", "DatabaseManagementView");
        }
    }
}
