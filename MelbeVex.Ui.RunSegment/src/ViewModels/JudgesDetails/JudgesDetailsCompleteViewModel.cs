/*
 * Shows and edits the judges' detailed scores for the current performance: one row per element and
 * per component, plus a per-judge regrouping of the same score cells, bonus, variety bonus and
 * deductions. On navigation it loads the detailed performance from the run-segment hub. It then
 * rebuilds the element rows, the component rows and the per-judge groups, in that order. Saving
 * first checks that no cell is invalid. It then pushes each kind of dirty change to the
 * technical-panel and judges-input hubs, commits or verifies, notifies the scoring interface, and
 * reloads so the dirty flags start fresh. The selected segment comes from a tree-selection event
 * and decides whether free or short limits and planned elements apply.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;

using AutoMapper;

using DevExpress.Mvvm.Native;

using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.RunSegment;

using Prism.Events;
using Prism.Regions;

using ServiceContracts;
using ServiceContracts.Athletes.PerformanceDetails;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Judges;
using ServiceContracts.Publisher.ElementJudgeDetails;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;
using ServiceContracts.SkatingScoreCalculation.Judges;
using ServiceContracts.TechnicalPanel;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
  public class JudgesDetailsCompleteViewModel : ExtendedBaseViewModel, INavigationAware, IScoreEdit
  {
    /// <summary>
    /// Row caps used by AddNewElement to size a batch of blank rows; both segment types currently
    /// use the same cap.
    /// </summary>
    private const int MAX_ELEMENTS_FOR_FREE = 16;
    private const int MAX_ELEMENTS_FOR_SHORT = 16;
    /// <summary>
    /// Hub proxies are obtained once in the constructor and reused for every load and save call.
    /// </summary>
    private readonly IHubProxy _judgesInputHub;
    private readonly IHubProxy _performanceDetailsHub;
    private readonly IHubProxy _runSegmentHub;
    private readonly IHubProxy _scoringInterfaceHub;
    private readonly IHubProxy _technicalPanelHub;
    private decimal _bonus;
    /// <summary>
    /// Last response loaded from the run-segment hub; cleared on navigating away so nothing from a
    /// previous performance is held.
    /// </summary>
    private GetDetailedPerformanceResponse _judgeDetailScores;
    private int _numberOfJudges;
    /// <summary>
    /// Created lazily on first read and then cached.
    /// </summary>
    private ListCollectionView _scoresPerJudgeView;
    /// <summary>
    /// Set only by the tree-selection event; AddNewElement and InsertPlannedElements read it, so a
    /// segment must have been selected before either runs.
    /// </summary>
    private SegmentDto _selectedSegment;
    private decimal _varietyBonus;

    public JudgesDetailsCompleteViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
    {
      ElementScores = new ObservableCollection<ElementScoreRowPresentationViewModel>();
      ComponentScores = new ObservableCollection<ComponentScoreRowPresentationViewModel>();
      factory.GetLiveHub();
      _runSegmentHub = factory.GetRunSegmentHub();
      _technicalPanelHub = factory.GetTechnicalPanelHub();
      _judgesInputHub = factory.GetJudgesInputHub();
      _scoringInterfaceHub = factory.GetScoringInterfaceHub();
      _performanceDetailsHub = factory.GetPerformanceDetailsHub();

      // Subscribing here keeps _selectedSegment in step with the competition tree for the lifetime
      // of this view model.
      eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelectionChanged);

      ScoresPerJudge = new ObservableCollection<ScoresPerJudgeViewModel>();
    }

    public decimal Bonus
    {
      get => _bonus;

      // Every assignment marks the bonus dirty, even when the value is unchanged;
      // GetPerformanceDetails resets the flag right after loading.
      set
      {
        _bonus = value;
        IsBonusDirty = true;
        RaisePropertyChanged();
      }
    }

    public IBonusDetailsViewModel BonusDetailsViewModel { get; set; }

    public ObservableCollection<ComponentScoreRowPresentationViewModel> ComponentScores { get; }

    public IDeductionDetailsViewModel DeductionDetailsViewModel { get; set; }

    public ObservableCollection<ElementScoreRowPresentationViewModel> ElementScores { get; }

    public bool IsBonusDirty { get; set; }

    public bool IsVarietyBonusDirty { get; set; }

    public int NumberOfJudges
    {
      get => _numberOfJudges;
      private set
      {
        _numberOfJudges = value;
        RaisePropertyChanged();
      }
    }

    public ObservableCollection<ScoresPerJudgeViewModel> ScoresPerJudge { get; set; }

    public ListCollectionView ScoresPerJudgeView
    {
      get
      {
        if (_scoresPerJudgeView != null)
        {
          return _scoresPerJudgeView;
        }

        // Wraps ScoresPerJudge and sorts judges by JudgeOrder, so display order can differ from
        // the JudgeIndex order used to fill the list.
        _scoresPerJudgeView = new ListCollectionView(ScoresPerJudge);
        _scoresPerJudgeView.SortDescriptions.Add(new SortDescription("JudgeOrder", ListSortDirection.Ascending));
        return _scoresPerJudgeView;
      }
    }

    public decimal VarietyBonus
    {
      get => _varietyBonus;

      set
      {
        _varietyBonus = value;
        IsVarietyBonusDirty = true;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Returning true lets the region reuse this instance on every navigation instead of creating a
    /// new one.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
      return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
      _judgeDetailScores = null;
    }

    /// <summary>
    /// Declared async void to match the navigation interface, so exceptions from the load are not
    /// returned to the caller.
    /// </summary>
    public async void OnNavigatedTo(NavigationContext navigationContext)
    {
      await GetPerformanceDetails(true);
    }

    /// <summary>
    /// Adds enough blank rows to reach the segment cap, or four when the cap is already met.
    /// Example: 12 rows with a cap of 16 gives 4 rows; 16 or 20 rows also gives 4.
    /// </summary>
    public void AddNewElement()
    {
      int remainagElements = (_selectedSegment.SegmentType.Equals(SegmentTypeDto.Free))
                               ? MAX_ELEMENTS_FOR_FREE - ElementScores.Count
                               : MAX_ELEMENTS_FOR_SHORT - ElementScores.Count;

      remainagElements = remainagElements <= 0 ? 4 : remainagElements;

      // Null entries become blank rows, because AddNewElements only assigns non-empty
      // abbreviations.
      var newUnits = new List<string>();
      for (int i = 0; i < remainagElements; i++)
      {
        newUnits.Add(null);
      }

      AddNewElements(newUnits);
    }

    /// <summary>
    /// Fetches the current competitor's planned elements and fills rows with them. The competitor's
    /// category type supplies the music and element group codes for the request. The free or short
    /// list is then picked by the selected segment's type.
    /// </summary>
    public async Task InsertPlannedElements()
    {
      GetCurrentCompetitorResponse currentCompetitorResponse = await _runSegmentHub.Invoke<GetCurrentCompetitorResponse>("GetCurrentCompetitor", new Request());

      var request = new GetPerformanceDetailsRequest
      {
        Identifier = currentCompetitorResponse.Id, CompetitorType = currentCompetitorResponse.CompetitorType,
        GroupMusic = currentCompetitorResponse.CategoryType.GetMusicGroupFromCategoryType(),
        GroupShort = currentCompetitorResponse.CategoryType.GetElementGroupShort(),
        GroupFree = currentCompetitorResponse.CategoryType.GetElementGroupFree()
      };

      GetPerformanceDetailsResponse response = await _performanceDetailsHub.Invoke<GetPerformanceDetailsResponse>("GetPlannedElements", request);
      IEnumerable<string> newUnits = UpdateElements(_selectedSegment.SegmentType == SegmentTypeDto.Free ? response.PlannedElementsFree : response.PlannedElementsShort);

      AddNewElements(newUnits);
    }

    public async Task Save(bool verify = false)
    {
      await SaveChangedPerformanceDetails(verify);
    }

    /// <summary>
    /// Commits and verifies on the server and refreshes the scoring interface without sending any
    /// local edits and without reloading.
    /// </summary>
    public async Task Verify()
    {
      var request = new ScoringDoneRequest { CheckScoringDone = false };
      await _technicalPanelHub.Invoke("SaveAndVerify", request);
      await _scoringInterfaceHub.Invoke("UpdateSkater", new Request());
    }

    /// <summary>
    /// Each new row gets the next element index, one empty score and a registered flag for every
    /// judge 0..NumberOfJudges-1, and is marked IsNew so SaveNewElements sends it. ScoresPerJudge
    /// must already hold an entry at each judge position, because cells are added to it by list
    /// position.
    /// </summary>
    private void AddNewElements(IEnumerable<string> newUnits)
    {
      foreach (string abbreviation in newUnits)
      {
        var elementDetail = new ElementJudgeDetail
        {
          Abbreviation = null,
          JudgeDetailScores = Enumerable.Range(0, NumberOfJudges).ToDictionary(k => k, v => string.Empty),
          JudgeRegistered = Enumerable.Range(0, NumberOfJudges).ToDictionary(k => k, v => true),
          ElementIndex = ElementScores.Count
        };
        var elementDetails = new ElementScoreRowPresentationViewModel(NumberOfJudges, elementDetail)
        {
          IsNew = true
        };
        ElementScores.Add(elementDetails);

        // Skipping null and empty values leaves a blank row for manual input; the empty string
        // appended by UpdateElements relies on this.
        if (!string.IsNullOrEmpty(abbreviation))
        {
          elementDetails.Abbreviation = abbreviation;
        }

        foreach (KeyValuePair<int, ScorePresentationViewModel> scorePresentationViewModel in elementDetails.JudgeDetailScores)
        {
          ScoresPerJudge[scorePresentationViewModel.Key].ElementScores.Add(scorePresentationViewModel.Value);
        }
      }
    }

    /// <summary>
    /// Must run after FillElements, because PrepareComponentScoresForPresentation adds to the
    /// per-judge groups that element preparation creates.
    /// </summary>
    private void FillComponents(IEnumerable<ComponentJudgeDetail> componentDetails)
    {
      ComponentScores.Clear();
      IEnumerable<ComponentScoreRowPresentationViewModel> details = componentDetails.Select(componentJudgeDetail => new ComponentScoreRowPresentationViewModel(componentJudgeDetail));
      foreach (ComponentScoreRowPresentationViewModel componentScoreRowPresentationViewModel in details)
      {
        ComponentScores.Add(componentScoreRowPresentationViewModel);
      }
      PrepareComponentScoresForPresentation();

    }

    private void FillElements(IEnumerable<ElementJudgeDetail> elementDetails)
    {
      ElementScores.Clear();
      // Each row sizes its judge columns from its own score dictionary rather than from
      // NumberOfJudges.
      IEnumerable<ElementScoreRowPresentationViewModel> details = elementDetails.Select(elementJudgeDetail => new ElementScoreRowPresentationViewModel(elementJudgeDetail.JudgeDetailScores.Count, elementJudgeDetail));
      foreach (ElementScoreRowPresentationViewModel elementScoreRowPresentationViewModel in details)
      {
        ElementScores.Add(elementScoreRowPresentationViewModel);
      }
      PrepareElementScoresForPresentation();
    }

    /// <summary>
    /// Order matters. ScoresPerJudge is cleared before the rows are rebuilt so cells are not
    /// appended twice. The dirty flags are reset after Bonus and VarietyBonus are assigned, because
    /// their setters mark them dirty. updateDeductions chooses whether the deduction panel is
    /// reloaded too.
    /// </summary>
    private async Task GetPerformanceDetails(bool updateDeductions)
    {
      _judgeDetailScores = await _runSegmentHub.Invoke<GetDetailedPerformanceResponse>("GetDetailedPerformance", new Request());

      NumberOfJudges = _judgeDetailScores.NumberOfJudges;
      ScoresPerJudge.Clear();
      FillElements(_judgeDetailScores.ElementDetails);
      FillComponents(_judgeDetailScores.ComponentDetails);
      Bonus = _judgeDetailScores.Bonus;
      VarietyBonus = _judgeDetailScores.VarietyBonus;
      IsBonusDirty = false;
      IsVarietyBonusDirty = false;

      if (updateDeductions)
      {
        DeductionDetailsViewModel.SetDeductionDetails(_judgeDetailScores.DeductionDetails);
      }

      BonusDetailsViewModel.Bonus = _judgeDetailScores.Bonus;
      BonusDetailsViewModel.VarietyBonus = _judgeDetailScores.VarietyBonus;
    }

    private void OnTreeSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
    {
      _selectedSegment = args.SelectedSegment;
    }

    /// <summary>
    /// Parses "minutes:seconds"; any other shape gives zero. Example: "1:30" gives 1 min 30 s, "90"
    /// gives zero, and "x:05" gives 5 s because a failed TryParse leaves 0.
    /// </summary>
    private static TimeSpan ParseTime(string time)
    {
      string[] timeParts = time.Split(new[] { ":" }, StringSplitOptions.None);
      int minutes = 0;
      int seconds = 0;

      if (timeParts.Length != 2)
      {
        return new TimeSpan(0, minutes, seconds);
      }

      int.TryParse(timeParts[0], out minutes);
      int.TryParse(timeParts[1], out seconds);

      return new TimeSpan(0, minutes, seconds);
    }

    private void PrepareComponentScoresForPresentation()
    {
      foreach (ComponentScoreRowPresentationViewModel componentScore in ComponentScores)
      {
        foreach (KeyValuePair<int, ScorePresentationViewModel> scorePresentationViewModel in componentScore.ComponentDetailScores)
        {
          // Looks each judge up by JudgeIndex and creates a group when missing, so component cells
          // still get a home when there are no element rows.
          ScoresPerJudgeViewModel scoresPerJudgeViewModel = ScoresPerJudge.FirstOrDefault(s => s.JudgeIndex.Equals(scorePresentationViewModel.Key));
          if (scoresPerJudgeViewModel == null)
          {
            scoresPerJudgeViewModel = new ScoresPerJudgeViewModel(scorePresentationViewModel.Key);
            ScoresPerJudge.Add(scoresPerJudgeViewModel);
          }
          scoresPerJudgeViewModel.ComponentScores.Add(scorePresentationViewModel.Value);
        }
      }
    }

    /// <summary>
    /// Creates one group per judge from the first row's keys, then adds each cell by list position.
    /// This relies on the judge keys being 0..n-1, with the same set in every row.
    /// </summary>
    private void PrepareElementScoresForPresentation()
    {
      if (ElementScores.Count == 0)
      {
        return;
      }

      ElementScores[0].JudgeDetailScores.ForEach(s => ScoresPerJudge.Add(new ScoresPerJudgeViewModel(s.Key) { IsEnabled = s.Value.IsEnabled }));

      foreach (ElementScoreRowPresentationViewModel elementScoreRowPresentationViewModel in ElementScores)
      {
        foreach (KeyValuePair<int, ScorePresentationViewModel> scorePresentationViewModel in elementScoreRowPresentationViewModel.JudgeDetailScores)
        {
          ScoresPerJudge[scorePresentationViewModel.Key].ElementScores.Add(scorePresentationViewModel.Value);
        }
      }
    }

    /// <summary>
    /// Always sends both values, whether or not they changed, then clears both dirty flags.
    /// </summary>
    private async Task SaveBonus()
    {
      var request = new SetBonusRequest { Bonus = Bonus, VarietyBonus = VarietyBonus };
      await _runSegmentHub.Invoke("SetBonusRunSegment", request);
      IsBonusDirty = false;
      IsVarietyBonusDirty = false;
    }

    /// <summary>
    /// Sends one request per dirty judge cell of each changed component. The single request object
    /// is reused, which works because each call is awaited before it is changed again.
    /// </summary>
    private async Task SaveChangedComponentScores()
    {
      foreach (ComponentScoreRowPresentationViewModel componentScoreRowPresentationViewModel in ComponentScores.Where(e => e.ComponentDetailScores.Any(d => d.Value.IsDirty)))
      {
        var request = new ComponentRequest { ComponentIndex = componentScoreRowPresentationViewModel.ComponentIndex, CheckScoringDone = false };

        foreach (KeyValuePair<int, ScorePresentationViewModel> scorePresentationViewModel in componentScoreRowPresentationViewModel.ComponentDetailScores.Where(s => s.Value.IsDirty))
        {
          request.JudgeIndex = scorePresentationViewModel.Value.JudgeIndex;
          request.Score = scorePresentationViewModel.Value.Value.ToString();
          await _judgesInputHub.Invoke("Component", request);
        }
      }
    }

    private async Task SaveChangedElementFallIn()
    {
      // Only rows whose fall-in flag changed are sent, keyed by the row's element index.
      foreach (var elementFallInRequest in from ElementScoreRowPresentationViewModel e in ElementScores
                                              where e.IsFallInDirty
                                              select new ElementFallInRequest { Index = e.Index, FallIn = e.FallIn, CheckScoringDone = false })
      {
        await _technicalPanelHub.Invoke("ElementFallIn", elementFallInRequest);
      }
    }

    private async Task SaveChangedElementInfo()
    {
      foreach (ElementInfoRequest elementInfoRequest in from ElementScoreRowPresentationViewModel e in ElementScores
                                                           where e.IsInfoDirty
                                                           select new ElementInfoRequest { Index = e.Index, Info = e.Info, CheckScoringDone = false })
      {
        await _technicalPanelHub.Invoke("ElementInfo", elementInfoRequest);
      }
    }

    private async Task SaveChangedElementNames()
    {
      // Sends every row with a changed abbreviation, including new rows, which SaveNewElements
      // sends again afterwards with blank scores.
      foreach (ElementRequest elementRequest in from ElementScoreRowPresentationViewModel e in ElementScores
                                                   where e.IsAbbreviationDirty
                                                   select new ElementRequest { ElementName = e.Abbreviation, Index = e.Index, CheckScoringDone = false })
      {
        await _technicalPanelHub.Invoke("Element", elementRequest);
      }
    }

    private async Task SaveChangedElementScores()
    {
      foreach (ElementScoreRowPresentationViewModel elementScoreRowPresentationViewModel in ElementScores.Where(e => e.JudgeDetailScores.Any(d => d.Value.IsDirty)))
      {
        var request = new GoeJudgementRequest { ElementIndex = elementScoreRowPresentationViewModel.Index, CheckScoringDone = false };

        foreach (KeyValuePair<int, ScorePresentationViewModel> scorePresentationViewModel in elementScoreRowPresentationViewModel.JudgeDetailScores.Where(s => s.Value.IsDirty))
        {
          request.JudgeIndex = scorePresentationViewModel.Value.JudgeIndex;
          // The cast expects element cell values to be strings; component values are converted
          // with ToString instead.
          request.GradeOfExecution = (string)scorePresentationViewModel.Value.Value;
          await _judgesInputHub.Invoke("GoeJudgement", request);
        }
      }
    }

    private async Task SaveChangedElementTime()
    {
      // The time text is converted by ParseTime, so text that cannot be parsed is sent as zero.
      foreach (ElementTimeCodeRequest elementTimeCodeRequest in from ElementScoreRowPresentationViewModel ed in ElementScores
                                                                 where ed.IsTimeDirty
                                                                 select new ElementTimeCodeRequest { Index = ed.Index, TimeCode = ParseTime(ed.Time), CheckScoringDone = false })
      {
        await _technicalPanelHub.Invoke("ElementTimeCode", elementTimeCodeRequest);
      }
    }

    private async Task SaveChangedPerformanceDetails(bool verify = false)

    {
      // Any invalid element or component cell, or any failed deduction check, stops the whole save
      // before anything is sent.
      if (!VerifyElementScores() || !VerifyComponentScores() || !DeductionDetailsViewModel.Verify())
      {
        MessageBox.ShowUserNotification(MelbeVex.Ui.Infrastructure.Properties.Properties.Warning, MelbeVex.Ui.RunSegment.Properties.Resources.WarningCheckInvalidScoresDeductions, null);
        return;
      }

      // Element names, info, time, fall-in and new elements go before the element scores. Then
      // come components, deductions, second-half flags and bonus, each awaited in turn.
      await SaveChangedElementNames();
      await SaveChangedElementInfo();
      await SaveChangedElementTime();
      await SaveChangedElementFallIn();
      await SaveNewElements();
      await SaveChangedElementScores();
      await SaveChangedComponentScores();
      await DeductionDetailsViewModel.SaveMajorityDeductions();
      await SaveChangedSecondHalf();
      await SaveBonus();

      var request = new ScoringDoneRequest { CheckScoringDone = false };
      // verify picks the server commit call: SaveAndVerify or plain Save.
      if (verify)
      {
        await _technicalPanelHub.Invoke("SaveAndVerify", request);
      }
      else
      {
        await _technicalPanelHub.Invoke("Save", request);
      }
      await _scoringInterfaceHub.Invoke("UpdateSkater", new Request());
      // Reloading rebuilds all rows from the server, which drops the local dirty and IsNew state.
      await GetPerformanceDetails(true);
    }

    private async Task SaveChangedSecondHalf()
    {
      foreach (SetSecondHalfRequest setSecondHalfRequest in from ElementScoreRowPresentationViewModel e in ElementScores
                                                               where e.IsSecondHalfDirty
                                                               select new SetSecondHalfRequest { Index = e.Index, IsSet = e.IsSecondHalf, CheckScoringDone = false })
      {
        await _technicalPanelHub.Invoke("SetSecondHalf", setSecondHalfRequest);
      }
    }

    private async Task SaveNewElements()
    {
      // Only new rows that were given a name are sent; blank new rows stay local. Each one is
      // created on the server and then gets an empty grade from every judge.
      foreach (ElementScoreRowPresentationViewModel ed in ElementScores.Where(e => e.IsNew && e.IsAbbreviationDirty))
      {
        var elementRequest = new ElementRequest { ElementName = ed.Abbreviation, Index = ed.Index, CheckScoringDone = false };
        await _technicalPanelHub.Invoke("Element", elementRequest);

        var requestToSetGoe = new GoeJudgementRequest { ElementIndex = ed.Index, CheckScoringDone = false };
        foreach (KeyValuePair<int, ScorePresentationViewModel> scorePresentationViewModel in ed.JudgeDetailScores)
        {
          requestToSetGoe.JudgeIndex = scorePresentationViewModel.Value.JudgeIndex;
          requestToSetGoe.GradeOfExecution = "";
          await _judgesInputHub.Invoke("GoeJudgement", requestToSetGoe);
        }
      }
    }

    /// <summary>
    /// Writes planned names over existing rows by position and returns the names that have no row,
    /// plus an empty string for one extra blank row. Example: 3 rows and 5 planned gives rows 0–2
    /// renamed and 3 new rows. With 7 rows and 5 planned, rows 5 and 6 end up with no name. An
    /// empty plan returns an empty list and leaves the rows untouched.
    /// </summary>
    private IEnumerable<string> UpdateElements(IList<PlannedElement> plannedElements)

    {
      var newUnits = new List<string>();
      if (plannedElements.Count <= 0)
      {
        return newUnits;
      }

      // remove old plannedElements
      foreach (ElementScoreRowPresentationViewModel elementScoreRowPresentationViewModel in ElementScores)
      {
        elementScoreRowPresentationViewModel.Abbreviation = null;
      }

      for (int i = 0; i < plannedElements.Count; i++)
      {
        PlannedElement plannedElement = plannedElements[i];
        ElementScoreRowPresentationViewModel elementScoreRowPresentationViewModel = ElementScores.ElementAtOrDefault(i);
        if (elementScoreRowPresentationViewModel != null)
        {
          elementScoreRowPresentationViewModel.Abbreviation = null;
          elementScoreRowPresentationViewModel.Abbreviation = plannedElement.UnitName;
        }
        else
        {
          newUnits.Add(plannedElement.UnitName);
        }
      }

      // append one empty element for manual input
      newUnits.Add(string.Empty);
      return newUnits;
    }

    /// <summary>
    /// True when no component cell is marked invalid; also true when there are no components.
    /// </summary>
    private bool VerifyComponentScores()
    {
      return
        !ComponentScores.Any(
          e => e.ComponentDetailScores.Any(d => d.Value.IsInvalid));
    }

    /// <summary>
    /// Same check for element cells; an empty element list passes.
    /// </summary>
    private bool VerifyElementScores()
    {
      return
        !ElementScores.Any(
          e => e.JudgeDetailScores.Any(d => d.Value.IsInvalid));
    }
  }
}
