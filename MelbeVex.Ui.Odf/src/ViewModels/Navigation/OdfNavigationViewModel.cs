/*
 * Defines the ODF entry under the Outputs top-level menu, which on navigation shows the ODF
 * messages view in the main area region.
 */
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Odf.Properties;
using Prism.Events;

namespace MelbeVex.Ui.Odf.ViewModels.Navigation
{
    /// <summary>
    /// NavigationViewModel for ODF module
    /// </summary>
    public class OdfNavigationViewModel : NavigationViewModel
    {
        public OdfNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Resources.Odf;
            TopLevel = TopLevelMenu.Outputs;
            Order = 1;
        }

        protected override void OnNavigate(object parameter)
        {
            // Prism looks up both names as strings at navigation time, so they must match the
            // registered region and view names.
            RegionManager.RequestNavigate("MainAreaRegion", "OdfMessagesView");
        }
    }
}
