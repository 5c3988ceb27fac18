/*
 * A Prism module that places the website views into the competition start-list, schedule, details
 * and general-settings regions. Registration waits for the permission provider's PermissionsLoaded
 * event and does not run in Initialize.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Website.Views;
using Prism.Modularity;
using Prism.Regions;
using System;

namespace MelbeVex.Ui.Website
{
    [Module(ModuleName = "WebsiteModule")]
    [ModuleDependency("SettingsModule")]
    public class WebsiteModule : IModule
    {
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// This is set from outside after construction; Initialize dereferences it, so it must be
        /// assigned before that call.
        /// </summary>
        public IPermissionProvider PermissionProvider { get; set; }

        public WebsiteModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            PermissionProvider.PermissionsLoaded += PermissionProviderOnPermissionsLoaded;
        }

        private void PermissionProviderOnPermissionsLoaded(object sender, EventArgs e)
        {
            // Detaching first means the views register once, even if permissions load again.
            PermissionProvider.PermissionsLoaded -= PermissionProviderOnPermissionsLoaded;

            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionStartListOutputRegion, typeof(WebsiteCompetitionStartListView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionScheduleOutputRegion, typeof(WebsiteTimeScheduleView));
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(WebsiteSettingsView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionDetailNames.CompetitionDetailsRegion, typeof(WebsiteCompetitionSettingsView));
        }
    }
}
