/*
 * Drives the score-editing screen of a running segment by filling Prism regions and forwarding
 * commands to the ScoreEdit and DeductionSave objects, which are assigned through properties after
 * construction. Navigating to the view fills the control and rule-info regions, and fills the
 * ranking region with either the ranking container or a compact warmup-group view. Toggling
 * ShowJudgesDetails switches RunDetailsRegion between two panels. With judges details shown, the
 * ranking area is collapsed and a save-score view is registered; switching back reverses this. The
 * save command stays enabled only while some score, deduction or bonus has been edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails;
using MelbeVex.Ui.RunSegment.Views.JudgesDetails;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using ServiceContracts.Publisher;

namespace MelbeVex.Ui.RunSegment.ViewModels {
  public class RunSegmentScoreViewModel : BindableBase, INavigationAware {
    /// <summary>
    /// Navigation parameter keys read in OnNavigatedTo; the first two are passed on to the compact
    /// warmup view.
    /// </summary>
    private const string GROUP_NUMBER = "groupNumber";
    private const string MEMBERS = "members";
    private const string OPEN_RANKING_WARMUP_COMPACT = "OpenRankingWarmupCompact";

    private bool _isTeamEvent;
    private bool _showJudgesDetails;
    private bool _showVerify;

    /// <summary>
    /// 300 matches the height restored in ShowTechnicalPanelDetails; a height of 0 collapses the
    /// ranking area while judges details are shown.
    /// </summary>
    private GridLength _rankingViewHeight = new GridLength(300d);

    public RunSegmentScoreViewModel(IEventAggregator eventAggregator) {
      // The save command always calls Save with verify false; CanSavePerformanceDetails is its
      // enable condition.
      CommandSaveScores = new AutoCanExecuteCommand(() => Save(), CanSavePerformanceDetails);
      CommandVerify = new DelegateCommand(Verify);
      CommandAddElement = new DelegateCommand(AddElement);
      CommandInsertPlannedElements = new DelegateCommand(InsertPlannedElements);

      // Tree selection changes update the team flag, and a close-edit event leaves the
      // judges-details mode.
      eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
      eventAggregator.GetEvent<CloseEditViewEvent>().Subscribe(OnCloseEditViewHandler);

      // Verify starts visible because ShowJudgesDetails starts false.
      ShowVerify = true;
    }

    public ICommand CommandAddElement { get; }
    public ICommand CommandInsertPlannedElements { get; }
    public ICommand CommandSaveScores { get; }

    public ICommand CommandVerify { get; }

    /// <summary>
    /// Used without null checks by save, CanSavePerformanceDetails and the technical-panel switch,
    /// so it must be assigned before any of them runs.
    /// </summary>
    public IDeductionSave DeductionSave { get; set; }

    public bool IsTeamEvent {
      get => _isTeamEvent;
      set {
        _isTeamEvent = value;
        RaisePropertyChanged();
      }
    }
    public GridLength RankingViewHeight {
      get => _rankingViewHeight;
      set {
        _rankingViewHeight = value;
        RaisePropertyChanged();
      }
    }

    public IRegionManager RegionManager { get; set; }

    /// <summary>
    /// Same precondition as DeductionSave: every command and the enable check dereference it
    /// directly.
    /// </summary>
    public IScoreEdit ScoreEdit { get; set; }

    public bool ShowJudgesDetails {
      get => _showJudgesDetails;
      set {
        _showJudgesDetails = value;
        SetProperty(ref _showJudgesDetails, value);

        // SwitchScoresView reads ShowJudgesDetails, so the field has to hold the new value before
        // this call.
        SwitchScoresView();

        // Hide verify Property if We are in Verification mode
        ShowVerify = !_showJudgesDetails;

        RaisePropertyChanged();
      }
    }

    public bool ShowVerify {
      get => _showVerify;
      set {
        _showVerify = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Returning true lets Prism reuse this instance for every navigation to the view.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext) {
      return true;
    }

    /// <summary>
    /// Passes navigated-from on to the views in the three regions that OnNavigatedTo fills.
    /// </summary>
    public void OnNavigatedFrom(NavigationContext navigationContext) {
      PrismCommon.CallNavigatedFromRegions(RegionManager, "ControlRegion", navigationContext);
      PrismCommon.CallNavigatedFromRegions(RegionManager, "RankingContainerRegion", navigationContext);
      PrismCommon.CallNavigatedFromRegions(RegionManager, "RuleInfoRegion", navigationContext);
    }

    public void OnNavigatedTo(NavigationContext navigationContext) {
      RegionManager.RequestNavigate("ControlRegion", "RunSegmentControlView");

      var openRankingWarmupView = false;

      // A missing parameter or a non-bool value leaves the flag false, so the full ranking
      // container is shown.
      if (navigationContext.Parameters[OPEN_RANKING_WARMUP_COMPACT] is bool p) {
        openRankingWarmupView = p;
      }

      if (openRankingWarmupView) {
        var members = navigationContext.Parameters[MEMBERS];
        var groupNumber = navigationContext.Parameters[GROUP_NUMBER];

        // Only the members and group number are passed on to the compact warmup view.
        var parameters = new NavigationParameters { { MEMBERS, members }, { GROUP_NUMBER, groupNumber } };

        RegionManager.RequestNavigate("RankingContainerRegion", "WarmupGroupCompactView", parameters);
      } else {
        RegionManager.RequestNavigate("RankingContainerRegion", "RankingContainerView");
      }

      RegionManager.RequestNavigate("RuleInfoRegion", "RunSegmentRuleInfoView");
    }

    private void AddElement() {
      ScoreEdit.AddNewElement();
    }

    /// <summary>
    /// Returns true as soon as any element score, component score or new element is found;
    /// otherwise it falls through to the deduction, majority-deduction and bonus checks.
    /// </summary>
    private bool CanSavePerformanceDetails() {
      // Check for Scores
      var detailScoresDirty = ScoreEdit.ElementScores.Any(
        e => e.JudgeDetailScores.Any(s => s.Value.IsDirty)
             || e.IsSecondHalfDirty
             || e.IsInfoDirty
             || e.IsFallInDirty
             || e.IsTimeDirty
             || e.IsAbbreviationDirty);

      // The new-element test sits inside the component lambda, so it only counts when there is at
      // least one component score; with zero component scores and one new element, this value is
      // false.
      var componentScoresDirty =
        ScoreEdit.ComponentScores.Any(c => c.ComponentDetailScores.Any(s => s.Value.IsDirty)
                                           || ScoreEdit.ElementScores.Any(e => e.IsNew));

      // Without edited scores or new elements, saving is only possible once deductions or bonuses have been edited.
      if (!detailScoresDirty && !componentScoresDirty) {
        if (!DeductionSave.Deductions.Any(d => d.IsDirty))
        {
          if (!DeductionSave.MajorityDeductions.Any(d => d.DeductionDetails.Any(detail => detail.Value.IsDirty)))
          {
            return ScoreEdit.IsBonusDirty || ScoreEdit.IsVarietyBonusDirty;
          }
        }
      }
      
      return true;
    }

    /// <summary>
    /// A null competition gives IsTeamEvent false and skips refreshing the rule-info region.
    /// </summary>
    private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs selectedCompetitionTreeItemChangedArgs) {
      IsTeamEvent = selectedCompetitionTreeItemChangedArgs.SelectedCompetition != null
                    && selectedCompetitionTreeItemChangedArgs.SelectedCompetition.IsTeamCompetition;

      if (selectedCompetitionTreeItemChangedArgs.SelectedCompetition != null) {
        RegionManager.RequestNavigate("RuleInfoRegion", "RunSegmentRuleInfoView");
      }
    }

    private void InsertPlannedElements() {
      ScoreEdit.InsertPlannedElements();
    }

    /// <summary>
    /// Setting ShowJudgesDetails to false runs SwitchScoresView, which restores the technical panel
    /// and the ranking area.
    /// </summary>
    private void OnCloseEditViewHandler(bool closeEditView) {
      if (closeEditView && ShowJudgesDetails) {
        ShowJudgesDetails = false;
      }
    }

    /// <summary>
    /// Deductions are saved before the scores.
    /// </summary>
    private void Save(bool verify = false) {
      DeductionSave.Save();
      ScoreEdit.Save(verify);
    }

    /// <summary>
    /// Entering judges-details mode puts the save view in its region, removes the current ranking
    /// view and collapses its row.
    /// </summary>
    private void ShowJudgesDetailsComplete() {
      RegionManager.RegisterViewWithRegion("SaveScoreCommandRegion", typeof(SaveScoreView));

      // Hide Ranking View (with Verify Button)
      RegionManager.Regions["RankingContainerRegion"].Remove(RegionManager.Regions["RankingContainerRegion"]
        .Views.FirstOrDefault());
      RankingViewHeight = new GridLength(0);
    }

    /// <summary>
    /// Reverses ShowJudgesDetailsComplete by removing the save view, navigating the ranking
    /// container back in and restoring the 300 height.
    /// </summary>
    private void ShowTechnicalPanelDetails() {
      RegionManager.Regions["SaveScoreCommandRegion"].Remove(
        RegionManager.Regions["SaveScoreCommandRegion"].Views.FirstOrDefault());

      RegionManager.RequestNavigate("RankingContainerRegion", "RankingContainerView");
      RankingViewHeight = new GridLength(300);
    }

    private void SwitchScoresView() {
      string panelToShow;

      if (ShowJudgesDetails) {
        panelToShow = "JudgesDetailsComplete";
      } else {
        panelToShow = "TechnicalPanelDetails";
      }

      // Navigates the details region first, then adjusts the ranking and save regions for the
      // chosen mode.
      RegionManager.RequestNavigate("RunDetailsRegion", panelToShow);

      if (ShowJudgesDetails) {
        ShowJudgesDetailsComplete();
      } else {
        ShowTechnicalPanelDetails();

        // Deductions are only re-shown when returning to the technical panel.
        DeductionSave.ShowDeductions();
      }
    }

    /// <summary>
    /// Verification goes through ScoreEdit.Verify directly, not through Save.
    /// </summary>
    private void Verify() {
      ScoreEdit.Verify();
    }
  }
}
