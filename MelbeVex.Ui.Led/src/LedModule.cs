/*
 * Prism module, declared dependent on SettingsModule, whose Initialize uses the injected region
 * manager to register LedSettingsView with the region named SettingsGeneralRegion, so the view is
 * added when that region appears.
 */
namespace MelbeVex.Ui.Led
{
    using System.Windows;

    using MelbeVex.Ui.Led.Views;

    using Prism.Modularity;
    using Prism.Regions;

    using ViewModels;

    [Module(ModuleName = "LedModule")]
    [ModuleDependency("SettingsModule")]
    public class LedModule : IModule
    {
        private readonly IRegionManager _regionManager;

        public LedModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(LedSettingsView));
        }
    }
}
