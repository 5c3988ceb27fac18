/*
 * Prism module that, once its dependency module has loaded, adds the CSV run-segment view to the
 * post-segment output region.
 */
using Prism.Modularity;
using Prism.Regions;
using MelbeVex.Ui.Csv.Views;

namespace MelbeVex.Ui.Csv
{
   [Module(ModuleName = nameof(CsvModule))]
   [ModuleDependency("RunSegmentModule")]
   public class CsvModule : IModule
   {
      private readonly IRegionManager _regionManager;

      public CsvModule(IRegionManager regionManager)
      {
         _regionManager = regionManager;
      }

      public void Initialize()
      {
         // The view is registered by type, so Prism builds it when the region is filled.
         _regionManager.RegisterViewWithRegion("PostSegmentOutputRegion", typeof(CsvRunSegmentView));
      }
   }
}
