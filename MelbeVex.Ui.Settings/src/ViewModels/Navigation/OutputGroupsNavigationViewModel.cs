/*
 * Adds an Output Groups entry with order 3 under the Settings top-level menu; choosing it shows
 * OutputGroupsSettingsView in the main area region.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using MelbeVex.Ui.Infrastructure.Navigation;

namespace MelbeVex.Ui.Settings.ViewModels.Navigation
{
    public class OutputGroupsNavigationViewModel : NavigationViewModel
    {
        public OutputGroupsNavigationViewModel (IEventAggregator eventAggregator) : base (eventAggregator)
        {
            Name = Properties.Resources.OutputGroups;
            TopLevel = TopLevelMenu.Settings;
            Order = 3;
        }

        protected override void OnNavigate (object parameter)
        {
            RegionManager.RequestNavigate ("MainAreaRegion", "OutputGroupsSettingsView");
        }
    }
}
