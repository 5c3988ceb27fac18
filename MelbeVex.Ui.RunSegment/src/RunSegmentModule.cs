/*
 * Prism module that registers the run segment views into their named regions on Initialize and
 * adds the pre-segment, run segment and post-segment menu items. It waits for permissions to load
 * before registering the views that depend on them. NavigationProvider, PermissionProvider and
 * RunSegmentMenuItemFactory are settable properties that Initialize dereferences, so they must be
 * assigned before it runs. The permission handler unsubscribes itself first, so it runs once.
 */
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.RunSegment.Navigation;
using MelbeVex.Ui.RunSegment.Views;
using MelbeVex.Ui.RunSegment.Views.JudgesDetails;
using MelbeVex.Ui.RunSegment.Views.PostSegment;
using ServiceContracts.Permissions;
using Prism.Modularity;
using Prism.Regions;
using System;

namespace MelbeVex.Ui.RunSegment
{
    [Module(ModuleName = "RunSegmentModule")]
    public class RunSegmentModule : IModule
    {
        private readonly IRegionManager _regionManager;

        public INavigationProvider NavigationProvider { get; set; }

        public IPermissionProvider PermissionProvider { get; set; }

        public IRunSegmentNavigationViewModelFactory RunSegmentMenuItemFactory { get; set; }

        public RunSegmentModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            // RegisterViewWithRegion adds the view when the named region is created, so these
            // regions need not exist yet.
            _regionManager.RegisterViewWithRegion("ClockRegion", typeof(RunSegmentClocksView));
            _regionManager.RegisterViewWithRegion("DeductionDetailsRegion", typeof(DeductionDetails));
            _regionManager.RegisterViewWithRegion("BonusDetailsRegion", typeof(BonusDetails));
            _regionManager.RegisterViewWithRegion("RunDetailsRegion", typeof(TechnicalPanelDetails));
            _regionManager.RegisterViewWithRegion("JudgementDetailsRegion", typeof(JudgesScored));
            _regionManager.RegisterViewWithRegion("StartListRegion", typeof(RunSegmentStartListView));
            // The same init-devices view is registered into six additional control regions.
            _regionManager.RegisterViewWithRegion("ControlAdditionalRegion", typeof(RunSegmentInitDevicesView));
            _regionManager.RegisterViewWithRegion("WarmupGroupAdditionalControlsRegion", typeof(RunSegmentInitDevicesView));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactAdditionalControlsRegion", typeof(RunSegmentInitDevicesView));
            _regionManager.RegisterViewWithRegion("IceResurfacingAdditionalControls", typeof(RunSegmentInitDevicesView));
            _regionManager.RegisterViewWithRegion("PreSegmentAdditionalControlRegion", typeof(RunSegmentInitDevicesView));
            _regionManager.RegisterViewWithRegion("PostSegmentAdditionalControlRegion", typeof(RunSegmentInitDevicesView));

            NavigationProvider.AddMenuItem(RunSegmentMenuItemFactory.CreatePreSegmentItem());
            NavigationProvider.AddMenuItem(RunSegmentMenuItemFactory.CreateRunSegmentItem());
            NavigationProvider.AddMenuItem(RunSegmentMenuItemFactory.CreatePostSegmentItem());

            PermissionProvider.PermissionsLoaded += PermissionProviderOnPermissionsLoaded;
        }

        /// <summary>
        /// The lock view is registered for every user; the other views depend on the loaded
        /// permission flags.
        /// </summary>
        private void PermissionProviderOnPermissionsLoaded(object sender, EventArgs e)
        {
            PermissionProvider.PermissionsLoaded -= PermissionProviderOnPermissionsLoaded;

            _regionManager.RegisterViewWithRegion("LockRegion", typeof(RunSegmentSendLockView));

            // The post-segment output view needs ProgramRankingDefinition.
            if (PermissionProvider.Permissions[PermissionForFeatureDto.ProgramRankingDefinition])
            {
                _regionManager.RegisterViewWithRegion("PostSegmentOutputRegion", typeof(PostSegmentSendResultsView));
            }

            // The intermediate result views need OfficialResults or TrialResults; without either
            // permission the handler returns here.
            if (!PermissionProvider.Permissions[PermissionForFeatureDto.OfficialResults] &&
                !PermissionProvider.Permissions[PermissionForFeatureDto.TrialResults])
            {
                return;
            }

            _regionManager.RegisterViewWithRegion("IntermediateRegion", typeof(RunSegmentSendIntermediateResultView));
            _regionManager.RegisterViewWithRegion("IntermediateTeamRegion",
                typeof(RunSegmentSendTeamIntermediateResultView));
        }
    }
}
