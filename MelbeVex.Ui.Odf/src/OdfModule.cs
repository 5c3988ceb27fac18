/*
 * Hooks the ODF feature into the shell when Prism initializes the module. It adds one navigation
 * menu item built by the factory, then registers view types with named regions owned by the
 * settings, competition and run segment screens. Prism initializes the two listed dependency
 * modules first. Both public properties are assigned from outside and must be set before
 * Initialize runs.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Odf.Navigation;
using MelbeVex.Ui.Odf.Views;
using Prism.Modularity;
using Prism.Regions;

namespace MelbeVex.Ui.Odf
{
    /// <summary>
    /// Adds the ODF menu entry, whose message list hosts the export region, and places the ODF
    /// buttons in the settings, competition and post-segment regions of the other modules.
    /// </summary>
    [Module(ModuleName = "OdfModule")]
    [ModuleDependency("SettingsModule")]
    [ModuleDependency("CompetitionModule")]
    public class OdfModule : IModule
    {
        private readonly IRegionManager _regionManager;

        public OdfModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public INavigationProvider NavigationProvider { get; set; }

        public IOdfNavigationViewModelFactory OdfNavigationViewModelFactory { get; set; }

        public void Initialize()
        {
            // Runs before any registration, so a null injected property throws here and no view
            // gets registered.
            NavigationProvider.AddMenuItem(OdfNavigationViewModelFactory.Create());

            // Written as a literal, so it must match exactly the name the settings screen gives
            // its region; an unmatched name is stored, but its view never appears.
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(OdfConnectionView));

            // Registration only stores the type; Prism builds an instance once the named region is
            // created, so these regions need not exist yet.
            _regionManager.RegisterViewWithRegion(OdfRegionNames.Export, typeof(OdfInitialMessageView));
            _regionManager.RegisterViewWithRegion(OdfRegionNames.Export, typeof(OdfUpdateMessageView));
            _regionManager.RegisterViewWithRegion(OdfRegionNames.Export, typeof(OdfExportMessageAllView));
            _regionManager.RegisterViewWithRegion(OdfRegionNames.Export, typeof(OdfExportMessagePeopleView));
            _regionManager.RegisterViewWithRegion(OdfRegionNames.Export, typeof(OdfExportMessageCoupleView));

            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionEntryOutputRegion, typeof(OdfEntryListView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionEntryOutputRegion, typeof(OdfTeamsImportView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionScheduleOutputRegion, typeof(OdfScheduleView));
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionScheduleOutputRegion, typeof(OdfScheduleImportView));

            // The post-segment region belongs to the run segment screen.
            _regionManager.RegisterViewWithRegion("PostSegmentOutputRegion", typeof(OdfRunSegmentView));
        }
    }
}
