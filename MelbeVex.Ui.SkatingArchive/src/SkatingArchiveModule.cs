/*
 * Prism module that places the skating archive views into the settings and competition regions
 * once the modules it depends on are loaded.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.SkatingArchive.Views;
using Prism.Modularity;
using Prism.Regions;

namespace MelbeVex.Ui.SkatingArchive
{
    [Module(ModuleName = "SkatingArchiveModule")]
    [ModuleDependency("SettingsModule")]
    [ModuleDependency("CompetitionModule")]
    public class SkatingArchiveModule : IModule
    {
        private readonly IRegionManager _regionManager;

        public SkatingArchiveModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(SkatingArchiveSettingsView));
            // The download view is added to the region that holds the global competition actions.
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionGlobalActionsItems, typeof(SkatingArchiveDownloadView));
        }
    }
}
