/*
 * Prism module that, when initialized, attaches scoreboard views to named UI regions for the
 * warmup group, compact warmup group, ice resurfacing, pre-segment, control scoreboard and
 * post-segment screens. The region manager comes in through the constructor, while
 * PermissionProvider is a settable property that must be assigned before Initialize runs, because
 * Initialize subscribes to its PermissionsLoaded event. When permissions arrive, the handler
 * registers a further set of views, including a settings view, but only if one feature permission
 * is granted. Registration does not build views; Prism creates them when each named region is
 * created.
 */
using System;
using MelbeVex.Ui.Infrastructure.Controls;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Scoreboard.Views;
using MelbeVex.Ui.Scoreboard.Views.General;
using MelbeVex.Ui.Scoreboard.Views.PostSegment;
using MelbeVex.Ui.Scoreboard.Views.PreSegment;
using MelbeVex.Ui.Scoreboard.Views.RunSegment;
using Prism.Modularity;
using Prism.Regions;

namespace MelbeVex.Ui.Scoreboard
{
	/// <summary>
	/// The module dependency makes Prism initialize CompetitionModule before this module.
	/// </summary>
	[Module(ModuleName = "ScoreboardModule")]
	[ModuleDependency("CompetitionModule")]
	public class ScoreboardModule : IModule
	{
		/// <summary>
		/// Shared by Initialize and the permissions handler, so both registration phases use the
		/// same region manager.
		/// </summary>
		private readonly IRegionManager _regionManager;
		/// <summary>
		/// Nothing checks this for null, so if it is unset when Initialize runs, the subscription
		/// at the end of Initialize throws a NullReferenceException.
		/// </summary>
		public IPermissionProvider PermissionProvider { get; set; }

		public ScoreboardModule(IRegionManager regionManager)
		{
			_regionManager = regionManager;
		}

		/// <summary>
		/// Registers views in each region in the listed order. The same view types are reused
		/// across regions: ScoreboardLabel, for example, goes into five of them.
		/// </summary>
		public void Initialize()
		{
			//WarmupGroup
			_regionManager
				.RegisterViewWithRegion("WarmupGroupScoreboardControlsRegion",
					typeof(ScoreboardLabel));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupScoreboardControlsRegion",
					typeof(SendWarmupGroupView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupScoreboardControlsRegion",
					typeof(SendSegmentTitleView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupScoreboardControlsRegion",
					typeof(RunSegmentSendCurrentResultView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupScoreboardControlsRegion",
					typeof(ClearScoreboardView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupScoreboardControlsRegion",
					typeof(ClearScoreboardTimeView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupScoreboardControlsRegion",
					typeof(VerticalButtonSeparator));

			//warmupgroupcompact
			_regionManager
				.RegisterViewWithRegion("WarmupGroupCompactScoreboardControlsRegion",
					typeof(ScoreboardLabel));
			// The compact warmup region gets the same seven view types as the full warmup region,
			// so a change to one list usually needs the same change here.
			_regionManager
				.RegisterViewWithRegion("WarmupGroupCompactScoreboardControlsRegion",
					typeof(SendWarmupGroupView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupCompactScoreboardControlsRegion",
					typeof(SendSegmentTitleView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupCompactScoreboardControlsRegion",
					typeof(RunSegmentSendCurrentResultView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupCompactScoreboardControlsRegion",
					typeof(ClearScoreboardView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupCompactScoreboardControlsRegion",
					typeof(ClearScoreboardTimeView));
			_regionManager
				.RegisterViewWithRegion("WarmupGroupCompactScoreboardControlsRegion",
					typeof(VerticalButtonSeparator));
			
			//Ice Resurfacing
			_regionManager
				.RegisterViewWithRegion("IceResurfacingScoreboardControls",
					typeof(ScoreboardLabel));
			// Ice resurfacing uses the warmup set minus SendWarmupGroupView and
			// VerticalButtonSeparator.
			_regionManager
				.RegisterViewWithRegion("IceResurfacingScoreboardControls",
					typeof(SendSegmentTitleView));
			_regionManager
				.RegisterViewWithRegion("IceResurfacingScoreboardControls",
					typeof(RunSegmentSendCurrentResultView));
			_regionManager
				.RegisterViewWithRegion("IceResurfacingScoreboardControls",
					typeof(ClearScoreboardView));
			_regionManager
				.RegisterViewWithRegion("IceResurfacingScoreboardControls",
					typeof(ClearScoreboardTimeView));

			//PreSegment
			_regionManager
				.RegisterViewWithRegion("PreSegmentControlRegion",
					typeof(PreSegmentScoreboardControlView));

			// These send views sit in a region apart from PreSegmentControlRegion above. Judges
			// and official views join separate pre-segment regions only after the permission
			// check.
			_regionManager
				.RegisterViewWithRegion("PreSegmentScoreboardControlsForSegmentRegion",
					typeof(SendSegmentTitleView));
			_regionManager
				.RegisterViewWithRegion("PreSegmentScoreboardControlsForSegmentRegion",
					typeof(SendStartListView));
			_regionManager
				.RegisterViewWithRegion("PreSegmentScoreboardControlsForSegmentRegion",
					typeof(SendWarmupGroupView));
			_regionManager
				.RegisterViewWithRegion("PreSegmentScoreboardControlsForSegmentRegion",
					typeof(SendCompetitionScheduleView));
			_regionManager
				.RegisterViewWithRegion("PreSegmentScoreboardControlsForSegmentRegion",
					typeof(SendSegmentSeasonsBestView));
			_regionManager
				.RegisterViewWithRegion("PreSegmentScoreboardControlsForSegmentRegion",
					typeof(SendOverallSeasonsBestView));
			_regionManager
				.RegisterViewWithRegion("PreSegmentScoreboardControlsForSegmentRegion",
					typeof(SendSegmentTechnicalDelegatesView));
			_regionManager
				.RegisterViewWithRegion("PreSegmentScoreboardControlsForSegmentRegion",
					typeof(ClearScoreboardView));
			
			//ControlScoreboard
			_regionManager
				.RegisterViewWithRegion("ControlScoreboardLabelRegion",
					typeof(ScoreboardLabel));
			// The label has its own region here, unlike the warmup and post-segment lists, where
			// it shares the region with the buttons.
			_regionManager
				.RegisterViewWithRegion("ControlScoreboardRegion",
					typeof(SendSegmentTitleView));
			_regionManager
				.RegisterViewWithRegion("ControlScoreboardRegion",
					typeof(RunSegmentSendCurrentResultView));
			_regionManager
				.RegisterViewWithRegion("ControlScoreboardRegion",
					typeof(RunSegmentSendCurrentTeamResultView));
			_regionManager
				.RegisterViewWithRegion("ControlScoreboardRegion",
					typeof(ClearScoreboardView));
			_regionManager
				.RegisterViewWithRegion("ControlScoreboardRegion",
					typeof(ClearScoreboardTimeView));

			//PostSegment
			_regionManager
				.RegisterViewWithRegion("PostSegmentPodiumRegion",
					typeof(PostSegmentSendPodiumView));
			_regionManager
				.RegisterViewWithRegion("PostSegmentVictoryCeremonyRegion",
					typeof(PostSegmentSendVictoryTitleView));

			//PostSegment Control
			_regionManager
				.RegisterViewWithRegion("PostSegmentScoreboardControlsRegion",
					typeof(ScoreboardLabel));
			_regionManager
				.RegisterViewWithRegion("PostSegmentScoreboardControlsRegion",
					typeof(PostSegmentSendSegmentResultView));
			_regionManager
				.RegisterViewWithRegion("PostSegmentScoreboardControlsRegion",
					typeof(PostSegmentSendTeamResultView));
			_regionManager
				.RegisterViewWithRegion("PostSegmentScoreboardControlsRegion",
					typeof(ClearScoreboardView));
			
			// Subscribed last, so all unconditional registrations are already in place before any
			// permission-dependent ones can be added.
			PermissionProvider.PermissionsLoaded += PermissionProviderOnPermissionsLoaded;
		}

		private void PermissionProviderOnPermissionsLoaded(object sender, EventArgs e)
		{
			// Unsubscribes before checking the permission, so the handler runs at most once. If
			// the permission is missing, a later PermissionsLoaded event does not retry, and these
			// views stay unregistered.
			PermissionProvider.PermissionsLoaded -= PermissionProviderOnPermissionsLoaded;
			if (!PermissionProvider.Permissions[ServiceContracts.Permissions.PermissionForFeatureDto.CompetitionPlanYou])
				return;
			
			// Everything from here on is registered only when the CompetitionPlanYou permission is
			// true.
			_regionManager
				.RegisterViewWithRegion("PreSegmentJudgesAdditionalRegion",
					typeof(SendJudgesView));
			_regionManager
				.RegisterViewWithRegion("PreSegmentOfficialAdditionalRegion",
					typeof(SendOfficialView));
			
			// Two views are registered into the same ranking region, medal first and team member
			// second.
			_regionManager
				.RegisterViewWithRegion("PostSegmentRankingScoreboardRegion",
					typeof(PostSegmentSendMedalView));
			
			_regionManager
				.RegisterViewWithRegion("PostSegmentRankingScoreboardRegion",
					typeof(PostSegmentSendTeamMemberView));
			
			// SendCompetitorView goes into both the full and the compact warmup member regions,
			// matching the paired warmup lists in Initialize.
			_regionManager
				.RegisterViewWithRegion("WarmupGroupMemberAdditionalControlsRegion",
					typeof(SendCompetitorView));
					
			_regionManager
				.RegisterViewWithRegion("WarmupGroupCompactMemberAdditionalControlsRegion",
					typeof(SendCompetitorView));
			
			// Even the scoreboard settings page depends on the permission, so without it the
			// general settings region shows no scoreboard settings.
			_regionManager
				.RegisterViewWithRegion("SettingsGeneralRegion",
					typeof(ScoreboardSettingsView));
		}
	}
}
