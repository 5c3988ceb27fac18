using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Regions;

namespace MelbeVex.Ui.Settings.ViewModels.General
{
    /// <summary>
    /// Hosts the general settings sub-panels and wires the save and cancel toolbar.
    /// </summary>
    public class SettingsMainViewModel : EditModeViewModelBase, INavigationAware
    {
        public IRegionManager RegionManager { get; set; }

        #region INavigationAware


        /// <summary>
        /// Called to determine if this instance can handle the navigation request.
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Called when the implementer is being navigated away from.
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Forwards the navigation to the sub-regions so child panels can unsubscribe before
            // the toolbar is removed.
            NavigationHelper.RequestNavigateFromSubRegions(RegionManager, "SettingsGeneralRegion", navigationContext);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        /// <summary>
        /// Called when the implementer has been navigated to.
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The toolbar is shown first, then the child panels are navigated to.
            RegionManager.RequestNavigate("GlobalActionsRegion", "SettingsGlobalActionsView");
            NavigationHelper.RequestNavigateToSubRegions(RegionManager, "SettingsGeneralRegion", navigationContext);
        }

        #endregion
    }
}
