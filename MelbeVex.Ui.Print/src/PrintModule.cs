/*
 * Puts the print views into regions of the competition, settings and run segment screens, and adds
 * an outputs menu item only when PDF output is permitted. The views are registered straight away
 * in Initialize. The menu item waits for the permission provider's PermissionsLoaded event, whose
 * handler detaches itself, checks the PdfOutput flag once and adds the item on the UI thread. All
 * three injected properties must be set before Initialize and stay set until that event is raised.
 */
using System;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Print.Navigation;
using MelbeVex.Ui.Print.Views;
using Prism.Modularity;
using Prism.Regions;
using ServiceContracts.Permissions;

namespace MelbeVex.Ui.Print
{
    /// <summary>
    /// Puts the print areas into the competition, settings and run segment regions and, with the
    /// PDF output permission, adds the outputs menu item. The shell's catalog names it by its type
    /// name.
    /// </summary>
    [Module(ModuleName = "PrintModule")]
    [ModuleDependency("CompetitionModule")]
    [ModuleDependency("SettingsModule")]
    public class PrintModule : IModule
    {
        private readonly IRegionManager _regionManager;

        public INavigationProvider NavigationProvider { get; set; }
        public IOutputsNavigationViewModelFactory OutputsMenuItemFactory { get; set; }
        public IPermissionProvider PermissionProvider { get; set; }

        public PrintModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionEntryOutputRegion, typeof(PrintCompetitionEntryView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionOfficialOutputRegion, typeof(PrintCompetitionOfficialsView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionStartListOutputRegion, typeof(PrintCompetitionStartListView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionScheduleOutputRegion, typeof(PrintScheduleView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionDetailNames.CompetitionDetailsRegion, typeof(PrintCompetitionSettingsView));
            _regionManager.RegisterViewWithRegion(SettingsRegionNames.ElementsOutputProperties, typeof(PrintElementsView));
            _regionManager.RegisterViewWithRegion(SettingsRegionNames.SettingsGeneralRegion, typeof(PrintSettingsView));
            _regionManager.RegisterViewWithRegion(RunSegmentRegionNames.PostSegmentOutput, typeof(PrintRunSegmentView));

            // Subscribing comes last, so a PermissionsLoaded raised before this line is missed and
            // the menu item is then never added.
            PermissionProvider.PermissionsLoaded += PermissionProviderOnPermissionsLoaded;
        }

        private void PermissionProviderOnPermissionsLoaded(object sender, EventArgs e)
        {
            // Unsubscribe first so the menu item is added at most once.
            PermissionProvider.PermissionsLoaded -= PermissionProviderOnPermissionsLoaded;

            // Without the permission the handler stops here for good: it is already detached, so a
            // later permission load cannot add the item.
            if (!PermissionProvider.Permissions[PermissionForFeatureDto.PdfOutput])
            {
                return;
            }

            // The event may arrive on another thread, so the menu change goes through the UI
            // dispatcher. Invoke blocks until the item is added, and with no current application
            // or dispatcher nothing is added.
            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
            {
                NavigationProvider.AddMenuItem(OutputsMenuItemFactory.CreateOutputsItem());
            });
        }
    }
}
