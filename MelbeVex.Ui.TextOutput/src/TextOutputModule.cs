/*
 * Prism module, loaded after RunSegmentModule, that puts the text-file start list view into the
 * competition start list output region when initialized.
 */
using MelbeVex.Ui.Infrastructure;
using Prism.Modularity;
using Prism.Regions;
using MelbeVex.Ui.TextOutput.Views;

namespace MelbeVex.Ui.TextOutput
{
	[Module(ModuleName = "TextOutputModule"), ModuleDependency("RunSegmentModule")]
	public class TextOutputModule : IModule
	{
		private readonly IRegionManager _regionManager;

		public TextOutputModule(IRegionManager regionManager)
		{
			_regionManager = regionManager;
		}

		public void Initialize()
		{
			_regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionStartListOutputRegion, typeof(TextFileStartListView));
		}
	}
}
