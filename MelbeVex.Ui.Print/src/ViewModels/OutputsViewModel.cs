/*
 * View model for the print outputs page. On navigation it listens for competition tree selections
 * and PDF results, rebuilds its output sections from the OutputSectionTypes values, and fills each
 * section with single-print outputs according to the user's permissions. With the
 * group-customizing permission it also appends output groups fetched from the print hub. Choosing
 * an output clears the preview, asks for that output's latest version, loads the selected
 * segment's start list if the output needs skater selection, and previews it when AutoGenerate is
 * on. Incoming PDFs replace the preview stream, and the zoom commands move the factor in 0.25
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Print.Events;
using MelbeVex.Ui.Print.Helper;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Permissions;
using ServiceContracts.Print;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Print.ViewModels
{
  public class OutputsViewModel : BindableBase, INavigationAware
  {
    /// <summary>
    /// Hub proxies, factories and the aggregator are resolved once per instance and reused on every
    /// visit to the view.
    /// </summary>
    private readonly IEventAggregator _eventAggregator;
    private readonly IHubProxy _competitionHub;
    private readonly IOutputFactory _outputFactory;
    private readonly IOutputSectionFactory _outputSectionFactory;
    private readonly IHubProxy _printHub;
    private bool _autoGenerate;
    private Stream _pdfDocument;
    private CategoryDto _selectedCategory;
    private CompetitionDto _selectedCompetition;
    private OutputSinglePrintViewModel _selectedOutput;
    private OutputSection _selectedOutputSection;

    private SegmentDto _selectedSegment;
    /// <summary>
    /// Not shown in the UI; it is kept only so that OnNavigatedTo can republish the last tree
    /// selection type.
    /// </summary>
    private TreeViewSelectionTypes _selectedTreeType;
    private string _version;
    /// <summary>
    /// Starts at 1, which lies on the 0.25 grid the zoom commands snap to.
    /// </summary>
    private double _zoomFactor = 1;
    /// <summary>
    /// Null means no mode has been chosen yet; the ZoomMode getter reports that as ActualSize.
    /// </summary>
    private ZoomMode? _zoomMode;

    public OutputsViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory, IOutputSectionFactory outputGroupFactory, IOutputFactory outputFactory, IPermissionProvider permissionProvider)
    {
      _printHub = serviceFactory.GetPrintHub();
      _competitionHub = serviceFactory.GetCompetitionHub();
      _outputFactory = outputFactory;
      _outputSectionFactory = outputGroupFactory;
      _eventAggregator = eventAggregator;
      OutputSections = new ObservableCollection<OutputSection>();
      // The zoom commands are created here, so they exist before any view binds to them.
      CreateZoomCommands();

      PermissionProvider = permissionProvider;
    }

    /// <summary>
    /// Read by the SelectedOutput setter: when true, choosing an output runs its preview command at
    /// once.
    /// </summary>
    public bool AutoGenerate
    {
      get => _autoGenerate;
      set
      {
        _autoGenerate = value;
        RaisePropertyChanged();
      }
    }

    public ICommand CommandZoomFitToView { get; private set; }
    public ICommand CommandZoomIn { get; private set; }

    public ICommand CommandZoomOut { get; private set; }
    public IFileWrapper FileWrapper { get; set; }
    public ObservableCollection<OutputSection> OutputSections { get; }
    public IPdfClientSettings PdfClientSettings { get; set; }

    /// <summary>
    /// Setting null is how the preview is cleared; PdfChanged sets a fresh in-memory stream.
    /// </summary>
    public Stream PdfDocument
    {
      get => _pdfDocument;
      set
      {
        _pdfDocument = value;
        RaisePropertyChanged();
      }
    }

    public IPermissionProvider PermissionProvider { get; }
    /// <summary>
    /// Not set in the constructor, although OnNavigatedTo and OnNavigatedFrom pass it to
    /// NavigationHelper.
    /// </summary>
    public IRegionManager RegionManager { get; set; }

    public CategoryDto SelectedCategory
    {
      get => _selectedCategory;
      set
      {
        _selectedCategory = value;
        RaisePropertyChanged();
      }
    }

    public CompetitionDto SelectedCompetition
    {
      get => _selectedCompetition;
      set
      {
        _selectedCompetition = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// The setter's steps run in order: notify, clear the old preview, ask for the latest version,
    /// load the start list, then preview automatically if AutoGenerate is on. Setting null only
    /// notifies and clears the preview.
    /// </summary>
    public OutputSinglePrintViewModel SelectedOutput
    {
      get => _selectedOutput;
      set
      {
        _selectedOutput = value;
        RaisePropertyChanged();
        ClearPreview();
        value?.GetLatestVersion(value.Type);

        // This check uses the stored segment field; with no segment selected, no start list is
        // requested.
        if (value != null && value.ShowSkaterSelection && _selectedSegment != null)
        {
          LoadStartListForSelectedOutput();
        }

        if (AutoGenerate)
          SelectedOutput?.CommandPreview.Execute(null);
      }
    }

    /// <summary>
    /// Changing the section drops the current preview but keeps SelectedOutput.
    /// </summary>
    public OutputSection SelectedOutputSection
    {
      get => _selectedOutputSection;
      set
      {
        _selectedOutputSection = value;
        RaisePropertyChanged();
        ClearPreview();
      }
    }

    public SegmentDto SelectedSegment
    {
      get => _selectedSegment;
      set
      {
        _selectedSegment = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Not set in the constructor; PdfChanged uses it to copy PDF bytes into a stream.
    /// </summary>
    public IStreamWrapper StreamWrapper { get; set; }

    public string Version
    {
      get => _version;
      set
      {
        _version = value;
        RaisePropertyChanged();
      }
    }

    public double ZoomFactor
    {
      get => _zoomFactor;
      set
      {
        _zoomFactor = value;
        RaisePropertyChanged();
      }
    }

    public ZoomMode? ZoomMode
    {
      // The getter never returns null: an unset mode is reported as ActualSize.
      get => _zoomMode ?? DevExpress.Xpf.DocumentViewer.ZoomMode.ActualSize;
      set
      {
        _zoomMode = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Returning true makes Prism reuse this instance for every navigation to the view. That is why
    /// the selected competition, category, segment and tree type survive navigation and can be
    /// republished.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
      return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
      // These unsubscriptions match the subscriptions made in OnNavigatedTo, so repeated visits to
      // the same instance do not pile up handlers.
      _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Unsubscribe(OnTreeViewSelectionChanged);
      _eventAggregator.GetEvent<ProcessPdfEvent>().Unsubscribe(PdfChanged);
      NavigationHelper.RemoveCompetitionTree(RegionManager);
      // This only detaches the outputs' handlers; the sections stay in the collection until the
      // next FillSections clears them.
      ClearSections();
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
      _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
      NavigationHelper.AddCompetitionTree(RegionManager, null);

      _eventAggregator.GetEvent<ProcessPdfEvent>().Subscribe(PdfChanged);

      // The previous selection is republished so the competition tree can return to what the user
      // had picked before leaving.
      _eventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
      {
        SelectedSegment = SelectedSegment,
        SelectedCategory = SelectedCategory,
        SelectedCompetition = SelectedCompetition,
        SelectedType = _selectedTreeType
      });
      // FillOutputGroups is async void and is not awaited. It removes old group sections before
      // its first await, and FillSections below clears the list anyway. Any groups returned by the
      // hub are added to whatever list exists when the response arrives.
      if (PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintGroupCustomizing])
      {
        FillOutputGroups();
      }

      FillSections();
    }

    private void ClearPreview()
    {
      PdfDocument = null;
    }

    private void ClearSections()
    {
      foreach (var os in OutputSections)
      {
        // Only OutputSinglePrintViewModel outputs receive DetachHandler and
        // UnsubscribeTreeHandler; other output kinds are skipped.
        var outputs = os.Outputs.Where(o => o is OutputSinglePrintViewModel);
        foreach (OutputSinglePrintViewModel o in outputs)
        {
          o.DetachHandler();
          o.UnsubscribeTreeHandler();
        }
      }
    }

    private void CreateCalculationSetupItems()
    {
      // Sections are found by comparing their Name with the enum's description text. If no section
      // has that name, the null-conditional skips the add and nothing is created.
      OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.CalculationSetup)))?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.CalculationSetup));
    }

    private void CreateDiplomaItems()
    {
      // The order of the Add calls below is the order the outputs take in the section's
      // collection. A missing Diplomas section leaves every line below as a no-op.
      var group = OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.Diplomas)));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.Diplomas));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.PreliminaryDiplomas));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.WithoutPlacementDiplomas));
    }

    private void CreateEntriesItems()
    {
      var group = OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.Entries)));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesOverview));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesOverviewTotal));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.Participant));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesStartnumbers));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesDetailed));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesResortSegments));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesStartlist));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesFederationOverview));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesFederationCountries));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesFederationClubs));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EntriesMeasurementProtocol));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerNotEligible));
      // The five rule-checker outputs in this block require the MelbeVexPrintEntry permission; the
      // entries before and after it are always added.
      if (PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintEntry])
      {
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerIrregularities));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerGroups));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerMemberGroups));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerEmailClubSingleSkaters));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerEmailClubSynchro));
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerAbOvertimeList));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerQualificationSystemPreview));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleCheckerQualificationSystemDetailed));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.RuleChecker));
    }

    private void CreateEvaluationItems()
    {
      var group = OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.Evaluation)));
      // The first ten evaluation outputs require MelbeVexPrintEvaluation. ApplicationOrigin and
      // PersonnelList after the block are added either way.
      if (PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintEvaluation])
      {
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationOverview));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationDetailed));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationDetailedByCustomer));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationResortSegments));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationPracticeHall));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationSpectatorGroups));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationSpectatorGroupsOverview));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationProtocolOverview));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationProtocolDetailed));
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.EvaluationProtocolDetailedByCustomer));
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ApplicationOrigin));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.PersonnelList));
    }

    private void CreateJudgesItems()
    {
      var group = OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.Judges)));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesPanelOverview));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesPanelDetailed));
    }

    private void CreateJudgesSheetsItems()
    {
      var group = OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.JudgesSheets)));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsEmpty));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsEmptyWithMaxPossible));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsSinglePanelEmpty));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsSinglePanelFilled));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsRequestedEmpty));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsRequestedFilled));
      // Only the max-possible judges sheet requires the evaluation permission; all other sheets
      // are always added.
      if (PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintEvaluation])
      {
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsWithMaxPossible));
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsPositionsEmpty));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsPositionsSinglePanelEmpty));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsPositionsSinglePanelFilled));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsPositionsRequestedEmpty));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.JudgesSheetsPositionsRequestedFilled));
    }

    private void CreateProtocolItems()
    {
      OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.Protocol)))?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ProtocolOverview));
    }

    private void CreateResultItems()
    {
      var group = OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.Result)));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultTotal));
      // Entry and extended permissions are checked one output at a time here. For example, a user
      // with neither permission still gets ResultTotal, ResultOverview, ResultDetailed and the
      // other unguarded outputs, in that order.
      if (PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintEntry])
      {
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultQualification));
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultOverview));
      if (PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintEntry])
      {
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultOverviewResortSegments));
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultDetailed));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultDetailedPercentage));
      if (PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintExtended])
      {
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultDetailedResortSegments));
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultSkillDistributionByGroup));
      if (PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintExtended])
      {
        group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultSegmentPerformancesByApparatusAndStartNumber));
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultSegmentPerformancesByGroup));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultSegmentPerformancesByGroupOrdinal));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultAshkModal));
      // This early return means every output after it requires MelbeVexPrintEntry; any new output
      // meant for all users must go above this check.
      if (!PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintEntry])
      {
        return;
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultDetailedByCustomer));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultAshk));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultSkillDistribution));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultPerformances));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.ResultPerformancesDay));
    }

    private void CreateStartingOrderItems()
    {
      var group = OutputSections.FirstOrDefault(g => g.Name.Equals(EnumHelper.Description(OutputSectionTypes.StartingOrder)));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.StartingOrderScoresheets));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.StartingOrderCarryover));
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.StartingOrderModified));
      // Returns early, so the trial-skate output appears only with MelbeVexPrintExtended.
      if (!PermissionProvider.Permissions[PermissionForFeatureDto.MelbeVexPrintExtended])
      {
        return;
      }
      group?.Outputs.Add(_outputFactory.CreateSingle(PrintTable.StartingOrderTrialSkate));
    }

    private void CreateZoomCommands()
    {
      // Zoom in first snaps the factor down to a multiple of 0.25 and then adds 0.25. Ignoring
      // floating-point rounding: 1.1 snaps to 1.0 and becomes 1.25, while 1.0 becomes 1.25
      // directly. The command is enabled only below 3, so starting anywhere under 3 the result is
      // at most 3.
      CommandZoomIn = new DelegateCommand(() =>
{
  ZoomMode = DevExpress.Xpf.DocumentViewer.ZoomMode.Custom;

  var mod = ZoomFactor % 0.25;

  if (mod > 0)
  {
    ZoomFactor -= mod;
  }

  ZoomFactor += 0.25;

}, () => (ZoomFactor < 3));

      // Zoom out snaps up to the next multiple of 0.25 and then subtracts 0.25, which lands on the
      // multiple at or below the current factor. Ignoring rounding: 1.1 becomes 1.0, 1.0 becomes
      // 0.75, and 0.3 becomes 0.25. It is enabled only above 0.25, so 0.25 is the lowest value it
      // reaches.
      CommandZoomOut = new DelegateCommand(() =>
{
  ZoomMode = DevExpress.Xpf.DocumentViewer.ZoomMode.Custom;

  var mod = ZoomFactor % 0.25;

  if (mod > 0)
  {
    ZoomFactor -= mod;
    ZoomFactor += 0.25;
  }

  ZoomFactor -= 0.25;

}, () => (ZoomFactor > 0.25));

      // The mode is set to Custom and then to the requested mode, so bindings see two property
      // changes. A null parameter, which is what PdfChanged passes, selects FitToVisible.
      CommandZoomFitToView = new DelegateCommand<ZoomMode?>(mode =>
{
  ZoomMode = DevExpress.Xpf.DocumentViewer.ZoomMode.Custom;
  ZoomMode = mode ?? DevExpress.Xpf.DocumentViewer.ZoomMode.FitToVisible;
});
    }
    /// <summary>
    /// The removal runs before the first await, so stale group sections disappear at once. Each
    /// group from the hub gets one single output per listed OutputId, and handlers are attached
    /// before the section is added. Because the method is async void, the caller cannot observe a
    /// failure from the hub call.
    /// </summary>
    private async void FillOutputGroups()
    {

      foreach (var group in OutputSections.Where(s => s.Type.Equals(OutputSectionTypes.OutputGroup)).ToList())
      {
        OutputSections.Remove(group);
      }

      var response = await _printHub.Invoke<GetOutputGroupsResponse>("GetOutputGroups", new GetOutputGroupsRequest());
      foreach (var item in response.OutputGroups)
      {
        var os = _outputSectionFactory.Create(item);

        foreach (var output in item.Outputs)
        {
          os.Outputs.Add(_outputFactory.CreateSingle(output.OutputId));
        }

        foreach (var o in os.Outputs.Where(o => o is OutputSinglePrintViewModel))
        {
          ((OutputSinglePrintViewModel)o).AttachHandler();
        }

        OutputSections.Add(os);
      }
    }

    /// <summary>
    /// The sections are rebuilt from scratch: one per enum value except OutputGroup, whose sections
    /// come only from the hub. The Create*Items methods look sections up by name, so they must run
    /// after this loop. Handlers are attached in a separate pass once every section has been
    /// filled.
    /// </summary>
    private void FillSections()
    {
      OutputSections.Clear();
      foreach (OutputSectionTypes os in Enum.GetValues(typeof(OutputSectionTypes)))
      {
        if (os == OutputSectionTypes.OutputGroup)
        {
          continue;
        }
        var section = _outputSectionFactory.Create(os);
        OutputSections.Add(section);
      }

      CreateEntriesItems();
      CreateJudgesItems();
      CreateStartingOrderItems();
      CreateJudgesSheetsItems();
      CreateResultItems();
      CreateProtocolItems();
      CreateDiplomaItems();
      CreateEvaluationItems();
      CreateCalculationSetupItems();
      foreach (var group in OutputSections)
      {
        var outputs = group.Outputs.Where(o => o is OutputSinglePrintViewModel);
        foreach (var o in outputs)
        {
          ((OutputSinglePrintViewModel)o).AttachHandler();
        }
      }
    }
    /// <summary>
    /// Unlike choosing an output, a tree selection change does not clear the preview. It only
    /// refreshes the selected output's version and start list for the new context.
    /// </summary>
    private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
    {
      SelectedCompetition = args.SelectedCompetition;
      SelectedCategory = args.SelectedCategory;
      SelectedSegment = args.SelectedSegment;

      // Stored without notification; it is only read when OnNavigatedTo republishes the tree
      // state.
      _selectedTreeType = args.SelectedType;

      SelectedOutput?.GetLatestVersion(SelectedOutput.Type);

      if (SelectedOutput != null && SelectedOutput.ShowSkaterSelection)
      {
        LoadStartListForSelectedOutput();
      }
    }

    /// <summary>
    /// Selects nothing itself; it returns quietly unless an output that needs skater selection and
    /// a segment are both selected.
    /// </summary>
    private async void LoadStartListForSelectedOutput()
    {

      if (_selectedOutput == null || !_selectedOutput.ShowSkaterSelection || _selectedSegment == null)
        return;

      // The output and segment are captured before awaiting. If either selection changes while the
      // hub call is running, the check after the await drops the stale start list instead of
      // handing it to the wrong output.
      var output = _selectedOutput;
      var segment = _selectedSegment;
      var startList = await _competitionHub.Invoke<GetStartListResponse>("GetStartList", new GetStartListRequest
      { SegmentId = segment.Id });

      if (output != _selectedOutput || segment != _selectedSegment)
        return;

      output.SetCompetitors(startList.Entries);

    }
    /// <summary>
    /// Handles a batch of PDF responses from ProcessPdfEvent.
    /// </summary>
    private void PdfChanged(IList<CreatePdfResponse> pdfList)
    {
      foreach (var pdf in pdfList)
      {
        // Only preview and print-with-preview responses replace the preview and refit it. Other
        // action types only hide the indicator.
        if (pdf.ActionType == PrintActionType.DirectWithPreview || pdf.ActionType == PrintActionType.Preview)
        {
          // Every preview-type response in the list replaces the stream, so when several arrive in
          // one batch, the last one is what stays shown.
          PdfDocument = StreamWrapper.WriteToMemory(pdf.PdfData);
          CommandZoomFitToView.Execute(null);
        }
        // Runs once per response, whatever its action type, and only touches the output that is
        // currently selected.
        SelectedOutput?.SetIndicatorVisibility(false);
      }
    }
  }
}
