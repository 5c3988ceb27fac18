/*
 * Plugs the settings screens into the shell. Initialize maps view types to named regions, adds the
 * nation, club, element, settings and database-management menu items through the factory, and then
 * subscribes to the permission provider's one-time load event. The output-groups menu item is
 * added only after that event reports the OutputGroups feature as allowed.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Settings.Navigation;
using MelbeVex.Ui.Settings.Views.Branding;
using MelbeVex.Ui.Settings.Views.Club;
using MelbeVex.Ui.Settings.Views.Connections;
using MelbeVex.Ui.Settings.Views.Expert;
using MelbeVex.Ui.Settings.Views.MainBackup;
using MelbeVex.Ui.Settings.Views.UserInterface;
using Prism.Modularity;
using Prism.Regions;

namespace MelbeVex.Ui.Settings
{
    [Module(ModuleName = "SettingsModule")]
    public class SettingsModule : IModule
    {
        private readonly IPermissionProvider _permissionProvider;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Both are settable properties rather than constructor arguments, so they must be assigned
        /// before Initialize runs, or the menu calls throw a NullReferenceException.
        /// </summary>
        public INavigationProvider NavigationProvider { get; set; }
        public ISettingsNavigationViewModelFactory SettingsMenuItemFactory { get; set; }

        public SettingsModule(IRegionManager regionManager, IPermissionProvider permissionProvider)
        {
            _permissionProvider = permissionProvider;
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            _regionManager.RegisterViewWithRegion("HeaderRegion", typeof(MainBackupView));

            _regionManager.RegisterViewWithRegion("GlobalConnectionsRegion", typeof(ConnectionsStateView));
            _regionManager.RegisterViewWithRegion("GlobalConnectionsCompactRegion", typeof(ConnectionsStateCompactView));
            _regionManager.RegisterViewWithRegion("BrandingRegion", typeof(BrandView));
            // Four views are registered into the same SettingsGeneralRegion, so that region hosts
            // all of them.
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(ExpertSettingsView));
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(MainBackupSettingView));
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(UserInterfaceSettingView));
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(TestModeView));
            _regionManager.RegisterViewWithRegion(
                CompetitionRegionDetailNames.CompetitionDetailsRegion,
                typeof(ClubSettingsView));

            // The output-groups item is never in this list and can only join later from the
            // permission handler.
            NavigationProvider.AddMenuItem(SettingsMenuItemFactory.CreateNationsItem());
            NavigationProvider.AddMenuItem(SettingsMenuItemFactory.CreateClubsItem());
            NavigationProvider.AddMenuItem(SettingsMenuItemFactory.CreateElementsItem());

            NavigationProvider.AddMenuItem(SettingsMenuItemFactory.CreateSettingsItem());

            NavigationProvider.AddMenuItem(SettingsMenuItemFactory.CreateDatabaseManagementItem());

            _permissionProvider.PermissionsLoaded += PermissionProviderOnPermissionsLoaded;
        }

        private void PermissionProviderOnPermissionsLoaded(object sender, System.EventArgs e)
        {
            // Detaching first makes the handler act at most once, even if the event is raised
            // again.
            _permissionProvider.PermissionsLoaded -= PermissionProviderOnPermissionsLoaded;

            if (!_permissionProvider.Permissions[ServiceContracts.Permissions.PermissionForFeatureDto.OutputGroups])
            {
                return;
            }

            // Invoke runs the menu change on the dispatcher's thread and blocks until it finishes;
            // with no current Application or dispatcher, the item is silently not added.
            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
            {
                NavigationProvider.AddMenuItem(SettingsMenuItemFactory.CreateOutputGroupsItem());
            });
        }
    }
}
