/*
 * Adds an entry titled by Resources.GeneralSettings to the settings menu at position 0; selecting
 * it shows SettingsMainView in the main area region.
 */
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Settings.Properties;
using Prism.Events;

namespace MelbeVex.Ui.Settings.ViewModels.Navigation
{
    public class MainSettingsNavigationViewModel : NavigationViewModel
    {
        public MainSettingsNavigationViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Name = Resources.GeneralSettings;
            TopLevel = TopLevelMenu.Settings;
            Order = 0;
        }

        /// <inheritdoc />
        protected override void OnNavigate(object parameter)
        {
            // The navigation parameter is not used; the same view is requested every time.
            RegionManager.RequestNavigate("MainAreaRegion", "SettingsMainView");
        }
    }
}
