/*
 * Prism module that adds the timing scoring feed views to the competition schedule, competition
 * start list and general settings regions. It does this only once permissions have loaded, and
 * only if the timing scoring feed permission is granted. It depends on the settings module, which
 * Prism loads first.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.TimingScoringFeed.Views;
using Prism.Modularity;
using Prism.Regions;

namespace MelbeVex.Ui.TimingScoringFeed
{
    [Module(ModuleName = @"TimingScoringFeedModule")]
    [ModuleDependency(@"SettingsModule")]
    public class TimingScoringFeedModule : IModule
    {
        private readonly IPermissionProvider _permissionProvider;
        private readonly IRegionManager _regionManager;

        public TimingScoringFeedModule(IRegionManager regionManager, IPermissionProvider permissionProvider)
        {
            _regionManager = regionManager;
            _permissionProvider = permissionProvider;
        }

        public void Initialize()
        {
            // Registration waits for the PermissionsLoaded event, so none of the views are added
            // unless that event fires after Initialize has subscribed.
            _permissionProvider.PermissionsLoaded += (sender, args) =>
            {
                // The permission lookup is indexed by feature, and a false value leaves all three
                // regions without these views.
                if (!_permissionProvider.Permissions[ServiceContracts.Permissions.PermissionForFeatureDto.TimingScoringFeed])
                    return;


                _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionScheduleOutputRegion,
                    typeof(TsfScheduleView));

                _regionManager.RegisterViewWithRegion(CompetitionRegionNames.CompetitionStartListOutputRegion,
                    typeof(TsfCompetitionStartListView));

                _regionManager.RegisterViewWithRegion(@"SettingsGeneralRegion",
                    typeof(TsfSettingsView));
            };
        }
    }
}
