/*
 * Prism module, declared as depending on the module named SettingsModule, that on initialization
 * registers the OSIS settings view with the settings general region.
 */
using System.Reflection;
using Castle.Windsor;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Osis.Views;
using ServiceContracts.SignalR;
using Prism.Modularity;
using Prism.Regions;

namespace MelbeVex.Ui.Osis
{
    [Module(ModuleName = "OsisModule")]
    [ModuleDependency("SettingsModule")]
    public class OsisModule : IModule
    {
        private readonly IRegionManager _regionManager;

        public OsisModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            // The region name must match the region defined by the settings host, or the view will
            // not appear there.
            _regionManager.RegisterViewWithRegion("SettingsGeneralRegion", typeof(OsisMainView));
        }
    }
}
