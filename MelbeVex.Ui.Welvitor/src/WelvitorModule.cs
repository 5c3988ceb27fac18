/*
 * Prism module that places the Welvitor views in shared regions. The start-output view is
 * registered at once. The TV names view and the connection settings view wait until permissions
 * load, and each is registered only for users holding its permission.
 */
using System;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Welvitor.Views;
using Prism.Modularity;
using Prism.Regions;
using ServiceContracts.Permissions;

namespace MelbeVex.Ui.Welvitor
{
    [Module(ModuleName = "WelvitorModule")]
    [ModuleDependency("SettingsModule")]
    [ModuleDependency("CompetitionModule")]
    public class WelvitorModule : IModule
    {
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Must be set before Initialize runs, because Initialize subscribes to its
        /// PermissionsLoaded event.
        /// </summary>
        public IPermissionProvider PermissionProvider { get; set; }

        public WelvitorModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionStartListOutputRegion, typeof(WelvitorInitialView));
            PermissionProvider.PermissionsLoaded += PermissionProviderOnPermissionsLoaded;
        }

        private void PermissionProviderOnPermissionsLoaded(object sender, EventArgs e)
        {
            var permissions = PermissionProvider.Permissions;
            if (permissions[PermissionForFeatureDto.ManageBroadcasting])
            {
                _regionManager.RegisterViewWithRegion(CompetitionRegionDetailNames.CompetitionDetailsRegion, typeof(TvNamesSettingsView));
            }
            if (permissions[PermissionForFeatureDto.ViewHideSetting])
            {
                _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(WelvitorConnectionView));
            }
            // Detaching after the first load keeps later permission loads from registering the
            // same views again.
            PermissionProvider.PermissionsLoaded -= PermissionProviderOnPermissionsLoaded;
        }

    }
}
