/*
 * Fills named Prism regions with the television-control views used on the pre-segment, warm-up
 * group, ice resurfacing, run segment and post-segment screens. Initialize first registers the
 * views every user gets, then subscribes to the permission provider's PermissionsLoaded event.
 * When permissions arrive, the handler unsubscribes itself and, only if ControlDisplays is
 * granted, adds the judge, official, medal, team member and competitor views. PermissionProvider
 * is a settable property, not a constructor argument, so it must be assigned before Initialize
 * runs or the subscription throws a NullReferenceException.
 */
namespace MelbeVex.Ui.Television
{
    using MelbeVex.Ui.Infrastructure.Controls;
    using MelbeVex.Ui.Infrastructure.Permissions;
    using MelbeVex.Ui.Television.Views;
    using Prism.Modularity;
    using Prism.Regions;
    using ServiceContracts.Permissions;
    using System;
    using Views.General;
    using Views.PostSegment;
    using Views.PreSegment;
    using Views.RunSegment;

    /// <summary>
    /// The ModuleDependency attributes make Prism load and initialize CompetitionModule and
    /// RunSegmentModule before this module.
    /// </summary>
    [Module(ModuleName = "TelevisionModule")]
    [ModuleDependency("CompetitionModule")]
    [ModuleDependency("RunSegmentModule")]
    public class TelevisionModule : IModule
    {
        /// <summary>
        /// Kept for the whole module lifetime because the permissions handler registers more views
        /// after Initialize has returned.
        /// </summary>
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Read twice: in Initialize to subscribe, and in the handler to unsubscribe and look up
        /// ControlDisplays.
        /// </summary>
        public IPermissionProvider PermissionProvider { get; set; }

        public TelevisionModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            // PreSegment
            _regionManager.RegisterViewWithRegion("PreSegmentControlRegion", typeof(PreSegmentTelevisionControlView));

            // PreSegment segment
            _regionManager.RegisterViewWithRegion("PreSegmentTelevisionControlsForSegmentRegion", typeof(TvSendSegmentTitleView));
            // Several registrations for one region name all add views to that region, in the order
            // they are registered, when the region is created.
            _regionManager.RegisterViewWithRegion("PreSegmentTelevisionControlsForSegmentRegion", typeof(TvSendStartListView));
            _regionManager.RegisterViewWithRegion("PreSegmentTelevisionControlsForSegmentRegion", typeof(TvSendWarmupGroupView));
            _regionManager.RegisterViewWithRegion("PreSegmentTelevisionControlsForSegmentRegion", typeof(ClearTelevisionView));

            // Warm-Up Group
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionControlsRegion", typeof(TelevisionLabel));
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionControlsRegion", typeof(TvSendWarmupGroupView));
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionControlsRegion", typeof(TvSendSegmentTitleView));
            // The container sits among the buttons, while the start list view itself goes to the
            // separate WarmupGroupTelevisionStartListRegion on the next line.
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionControlsRegion", typeof(TvSendStartListContainer));
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionStartListRegion", typeof(TvSendStartListView));
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionControlsRegion", typeof(TvSendCurrentResultView));
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionControlsRegion", typeof(ClearTelevisionView));
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionControlsRegion", typeof(VerticalButtonSeparator));
            _regionManager.RegisterViewWithRegion("WarmupGroupTelevisionControlsRegion", typeof(TvSendJudgesView));

            // Warm-Up Group Compact
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactTelevisionControlsRegion", typeof(TelevisionLabel));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactTelevisionControlsRegion", typeof(TvSendWarmupGroupView));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactTelevisionControlsRegion", typeof(TvSendSegmentTitleView));
            // The separator type is registered twice in this region so it appears at both points,
            // splitting the buttons into three groups.
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactTelevisionControlsRegion", typeof(VerticalButtonSeparator));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactTelevisionControlsRegion", typeof(TvSendCurrentResultView));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactTelevisionControlsRegion", typeof(ClearTelevisionView));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactTelevisionControlsRegion", typeof(VerticalButtonSeparator));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactTelevisionControlsRegion", typeof(TvSendJudgesView));

            // Preparation For Ice Resurfacing
            _regionManager.RegisterViewWithRegion("IceResurfacingTelevisionControls", typeof(TelevisionLabel));
            _regionManager.RegisterViewWithRegion("IceResurfacingTelevisionControls", typeof(TvSendSegmentTitleView));
            _regionManager.RegisterViewWithRegion("IceResurfacingTelevisionControls", typeof(TvSendCurrentResultView));
            _regionManager.RegisterViewWithRegion("IceResurfacingTelevisionControls", typeof(ClearTelevisionView));

            // RunSegment
            _regionManager.RegisterViewWithRegion("ControlTelevisionLabelRegion", typeof(TelevisionLabel));
            _regionManager.RegisterViewWithRegion("ControlTelevisionRegion", typeof(TvSendSegmentTitleView));
            _regionManager.RegisterViewWithRegion("ControlTelevisionRegion", typeof(TvRunSegmentSendCurrentResultView));
            _regionManager.RegisterViewWithRegion("ControlTelevisionRegion", typeof(TvRunSegmentSendCurrentTeamResultView));
            _regionManager.RegisterViewWithRegion("ControlTelevisionRegion", typeof(ClearTelevisionView));
            _regionManager.RegisterViewWithRegion("ControlTelevisionRegion", typeof(TvSendTopXView));

            // PostSegment
            _regionManager.RegisterViewWithRegion("PostSegmentPodiumRegion", typeof(TvSendPodiumView));
            _regionManager.RegisterViewWithRegion("PostSegmentVictoryCeremonyRegion", typeof(TvSendVictoryCeremonyTitleView));
            _regionManager.RegisterViewWithRegion("PostSegmentTelevisionControlsRegion", typeof(TelevisionLabel));
            _regionManager.RegisterViewWithRegion("PostSegmentTelevisionControlsRegion", typeof(TvPostSegmentSendSegmentResultView));
            _regionManager.RegisterViewWithRegion("PostSegmentTelevisionControlsRegion", typeof(TvPostSegmentSendTeamResultView));
            _regionManager.RegisterViewWithRegion("PostSegmentTelevisionControlsRegion", typeof(ClearTelevisionView));

            // Subscribed last, after the unconditional registrations, because which extra views to
            // show cannot be known until permissions have been loaded.
            PermissionProvider.PermissionsLoaded += PermissionProviderOnPermissionsLoaded;
        }

        private void PermissionProviderOnPermissionsLoaded(object sender, EventArgs e)
        {
            // Unsubscribing first means the registrations below happen once at most, even if
            // PermissionsLoaded is raised again; otherwise each raise would add the same views to
            // their regions again.
            PermissionProvider.PermissionsLoaded -= PermissionProviderOnPermissionsLoaded;

            // Without ControlDisplays the handler returns early, and the regions below get none of
            // these views.
            if (!PermissionProvider.Permissions[PermissionForFeatureDto.ControlDisplays])
            {
                return;
            }

            // PreSegment
            _regionManager.RegisterViewWithRegion("PreSegmentJudgesAdditionalRegion", typeof(TvSendJudgesView));
            _regionManager.RegisterViewWithRegion("PreSegmentOfficialAdditionalRegion", typeof(TvSendOfficialView));

            // PostSegment
            _regionManager.RegisterViewWithRegion("PostSegmentRankingTelevisionRegion", typeof(TvSendMedalView));
            _regionManager.RegisterViewWithRegion("PostSegmentRankingTelevisionRegion", typeof(TvSendTeamMemberView));

            // The competitor view goes into both the full and the compact warm-up member regions,
            // matching the pairing of full and compact regions in Initialize.
            _regionManager.RegisterViewWithRegion("WarmupGroupMemberAdditionalControlsRegion", typeof(TvSendCompetitorView));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactMemberAdditionalControlsRegion", typeof(TvSendCompetitorView));
        }
    }
}
