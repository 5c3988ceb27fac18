/*
 * Navigation target for the ice resurfacing screen: returning true from IsNavigationTarget lets
 * Prism reuse this instance, and each arrival loads IceResurfacingControlView into ControlRegion.
 * RegionManager is set through its property, so it must be assigned before the first navigation.
 */
using System;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Regions;

namespace MelbeVex.Ui.RunSegment.ViewModels.IceResurfacing
{
    public class IceResurfacingViewModel: INavigationAware
    {
        public IPermissionProvider PermissionProvider { get; set; }
        
        public IRegionManager RegionManager { get; set; }

        public Boolean IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        { }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            RegionManager.RequestNavigate("ControlRegion", "IceResurfacingControlView");
        }
    }
}
