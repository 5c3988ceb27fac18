/*
 * Prism module that plugs the draw feature into the shell. On initialization it places the draw
 * control view in the competition start-list output region and the main draw view in the
 * "DrawHost" region. It then adds a draw settings entry to the navigation menu. Prism loads it
 * only after the settings and competition modules.
 */
using MelbeVex.Ui.Draw.Navigation;
using Prism.Modularity;
using Prism.Regions;
using MelbeVex.Ui.Draw.Views;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure;

namespace MelbeVex.Ui.Draw
{
    [Module(ModuleName = nameof(DrawModule))]
    [ModuleDependency("SettingsModule")]
    [ModuleDependency("CompetitionModule")]
    public class DrawModule : IModule
    {
        private readonly IRegionManager _regionManager;

        #region Public Properties

        /// <summary>
        /// Both properties are assigned from outside, not through the constructor, and Initialize
        /// dereferences them, so they must be set before Initialize runs.
        /// </summary>
        public IDrawNavigationViewModelFactory DrawSettingsMenuItemFactory { get; set; }

        public INavigationProvider NavigationProvider { get; set; }

        #endregion Public Properties

        #region Public Constructors

        public DrawModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        #endregion Public Constructors

        #region Public Methods

        public void Initialize()
        {
            _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionStartListOutputRegion, typeof(DrawControlView));
            _regionManager.RegisterViewWithRegion("DrawHost", typeof(DrawMainView));
            NavigationProvider.AddMenuItem(DrawSettingsMenuItemFactory.CreateDrawSettingsItem());
        }

        #endregion Public Methods
    }
}
