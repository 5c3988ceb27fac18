/*
 * Menu entry listed under the Settings top-level menu at order 2. Choosing it navigates
 * MainAreaRegion to SettingsView.
 */
using MelbeVex.Ui.Hovtp.Properties;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using System;

namespace MelbeVex.Ui.Hovtp.ViewModels.Navigation
{
    public class HovtpSettingsNavigationViewModel : NavigationViewModel
    {
        #region ctor
        public HovtpSettingsNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Resources.HovtpSettings;
            TopLevel = TopLevelMenu.Settings;
            Order = 2;
        }
        #endregion

        protected override void OnNavigate(Object parameter)
        {
            // The navigation parameter is ignored, so every call opens the same view.
            RegionManager.RequestNavigate("MainAreaRegion", "SettingsView");
        }
    }
}
