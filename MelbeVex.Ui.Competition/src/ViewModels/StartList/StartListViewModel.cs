/*
 * Drives a start-list screen that loads the competitors of a selected segment from a competition
 * hub, lets the user number them by hand, at random, in ascending order or by a server-computed
 * pattern-dance order, and saves the order back. Choosing a segment in the competition tree starts
 * a cancellable background load. The UI thread then rebuilds column visibility, sort indexes,
 * status counts and the groups of competitors sharing a world rank. During a draw, each start
 * number entered or competitor selected recomputes who skates next and who is in preparation,
 * saves the list, and publishes both names on DrawSetNextSkaterEvent, which this class also
 * receives to update its own display properties. Tied world ranks are drawn through TieCandidates
 * and the set-next command until the group runs out.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraPrinting.Native;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    public class StartListViewModel : BindableBase, INavigationAware, IStartListHandling, IStartListViewModel
    {
        /// <summary>
        /// Hub proxy taken from the service factory once; every server call here (load, save,
        /// pattern-dance orders) goes through it by method name.
        /// </summary>
        private readonly IHubProxy _competitionHub;
        /// <summary>
        /// Awaiter of the current LoadTask, kept only to attach the continuation that restarts a
        /// cancelled load.
        /// </summary>
        private System.Runtime.CompilerServices.TaskAwaiter _awaiter;
        private int _drawGroupVisibleIndex;
        private int _drawSubGroupVisibleIndex;
        private bool _hideOutputPanels;
        private string _inPreparationCompetitor;
        private bool _isOpenDraw;
        private bool _isTieRank;
        private int _itemCountDqb;
        private int _itemCountDsq;
        private int _itemCountWd;
        private string _nextCompetitor;
        private string _rankColumnLabel;
        private CategoryDto _selectedCategory;
        private CompetitionDto _selectedCompetition;
        private StartListCompetitorViewModel _selectedCompetitor;
        private SegmentDto _selectedSegment;
        private bool _showDrawColumn;
        private bool _showDrawSubColumn;
        private bool _showManuallyQColumn;
        private bool _showScoreColumn;
        private int _sortIndexScore;
        private ObservableCollection<StartListCompetitorViewModel> _startList;
        private int _timesVisibleIndex;
        /// <summary>
        /// World ranks shared by more than one competitor, each mapped to those competitors;
        /// rebuilt by FindTieCandidates after every load and read by CheckTieAndSendToDrawScreen.
        /// </summary>
        private readonly Dictionary<int, List<StartListCompetitorViewModel>> _tieCandidates =
            new Dictionary<int, List<StartListCompetitorViewModel>>();

        /// <summary>
        /// Replaced by each LoadStartListAsync call; cancelling it makes the running load throw at
        /// its next check so that LoadStartList can start over.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private string _scoreColumnLabel = Infrastructure.Properties.Properties.Score;
        /// <summary>
        /// A sort index of -1 is the value the code gives a column that takes no part in sorting;
        /// SetColumnVisibilityAndSorting overwrites these after each load.
        /// </summary>
        private int _sortIndexDrawGroup = -1;
        private int _sortIndexDrawSubGroup = -1;
        private int _sortIndexName = -1;
        private int _sortIndexNation = -1;
        private int _sortIndexRank = -1;

        public StartListViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            EventAggregator = eventAggregator;
            _competitionHub = serviceFactory.GetCompetitionHub();

            StartList = new SmartCollection<StartListCompetitorViewModel>();
            TieCandidates = new ObservableCollection<StartListCompetitorViewModel>();
            // Save calls SaveStartList without fromButton, so the pattern-dance follow-up question
            // is never asked from this command.
            Save = new DelegateCommand(() =>
            {
                SaveStartList();
                return;
            }, CanSaveOrCancel);

            // Cancel discards edits by reloading the list from the server; both commands are
            // enabled only while some row is dirty.
            Cancel = new DelegateCommand(LoadStartList, CanSaveOrCancel);
            CommandSetNext = new AutoCanExecuteCommand<StartListCompetitorViewModel>(OnSetNext);
            // This class also publishes DrawSetNextSkaterEvent, so its own announcements come back
            // through OnNextAndInPreparationReceived and update NextCompetitor and
            // InPreparationCompetitor.
            EventAggregator.GetEvent<StartNumberEnteredEvent>().Subscribe(OnStartNumberEntered);
            EventAggregator.GetEvent<DrawSetNextSkaterEvent>().Subscribe(OnNextAndInPreparationReceived);
        }

        public ICommand Cancel { get; }
        public ICommand CommandSetNext { get; }

        public int DrawGroupVisibleIndex
        {
            get => _drawGroupVisibleIndex;
            set
            {
                _drawGroupVisibleIndex = value;
                RaisePropertyChanged();
            }
        }

        public int DrawSubGroupVisibleIndex
        {
            get => _drawSubGroupVisibleIndex;
            set
            {
                _drawSubGroupVisibleIndex = value;
                RaisePropertyChanged();
            }
        }

        public IEventAggregator EventAggregator { get; set; }
        /// <summary>
        /// True while a tie group is being drawn one competitor at a time; set by the set-next
        /// command, cleared when the group runs out or on navigation.
        /// </summary>
        public bool HandleTieCandidates { get; set; }

        public bool HideOutputPanels
        {
            get => _hideOutputPanels;
            set
            {
                _hideOutputPanels = value;
                RaisePropertyChanged();
            }
        }

        public string InPreparationCompetitor
        {
            get => _inPreparationCompetitor;
            set
            {
                _inPreparationCompetitor = value;
                RaisePropertyChanged();
            }
        }

        public bool IsOpenDraw
        {
            get => _isOpenDraw;
            set
            {
                _isOpenDraw = value;
                RaisePropertyChanged();
            }
        }

        public bool IsSecondSkaterSelectedForTie { get; set; }

        public bool IsTieRank
        {
            get => _isTieRank;
            set
            {
                _isTieRank = value;
                RaisePropertyChanged();
            }
        }

        public int ItemCountDqb
        {
            get => _itemCountDqb;
            set
            {
                _itemCountDqb = value;
                RaisePropertyChanged();
            }
        }

        public int ItemCountDsq
        {
            get => _itemCountDsq;
            set
            {
                _itemCountDsq = value;
                RaisePropertyChanged();
            }
        }

        public int ItemCountWd
        {
            get => _itemCountWd;
            set
            {
                _itemCountWd = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The current or last background load; replaced only when the previous one has ended, or
        /// by the restart after a cancellation.
        /// </summary>
        public Task LoadTask { get; private set; }

        public string NextCompetitor
        {
            get => _nextCompetitor;
            set
            {
                _nextCompetitor = value;
                RaisePropertyChanged();
            }
        }

        public IPrismMessageBox PrismMessageBox { get; set; }

        public string RankColumnLabel
        {
            get => _rankColumnLabel;
            set
            {
                _rankColumnLabel = value;
                RaisePropertyChanged();
            }
        }

        public IRegionManager RegionManager { get; set; }

        public ICommand Save { get; }

        public string ScoreColumnLabel
        {
            get => _scoreColumnLabel;
            set
            {
                _scoreColumnLabel = value;
                RaisePropertyChanged();
            }
        }

        public StartListCompetitorViewModel SelectedCompetitor
        {
            get => _selectedCompetitor;
            set
            {
                _selectedCompetitor = value;

                // With more than one row and no start numbers yet, the first two rows are
                // announced as next and in preparation before any number is drawn.
                if (_selectedCompetitor != null)
                {
                    if (StartList.Count > 1)
                    {
                        if (StartList.All(s => s.StartNumber == null))
                        {
                            CheckTieAndSendToDrawScreen(StartList.ElementAt(0), StartList.ElementAt(1));
                        }
                    }

                    // Only a competitor without a start number starts the next/in-preparation
                    // calculation; selecting a numbered row or null just notifies the view.
                    if (_selectedCompetitor.StartNumber == null)
                    {
                        CalculateNextAndInPreparationCompetitors(_selectedCompetitor);
                    }
                }

                RaisePropertyChanged();
            }
        }

        public bool ShowDrawColumn
        {
            get => _showDrawColumn;
            set
            {
                _showDrawColumn = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowDrawSubColumn
        {
            get => _showDrawSubColumn;
            set
            {
                _showDrawSubColumn = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowManuallyQColumn
        {
            get => _showManuallyQColumn;
            set
            {
                _showManuallyQColumn = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowScoreColumn
        {
            get => _showScoreColumn;
            set
            {
                _showScoreColumn = value;
                RaisePropertyChanged();
            }
        }

        public int SortIndexDrawGroup
        {
            get => _sortIndexDrawGroup;
            set
            {
                _sortIndexDrawGroup = value;
                RaisePropertyChanged();
            }
        }

        public int SortIndexDrawSubGroup
        {
            get => _sortIndexDrawSubGroup;
            set
            {
                _sortIndexDrawSubGroup = value;
                RaisePropertyChanged();
            }
        }

        public int SortIndexName
        {
            get => _sortIndexName;
            set
            {
                _sortIndexName = value;
                RaisePropertyChanged();
            }
        }

        public int SortIndexNation
        {
            get => _sortIndexNation;
            set
            {
                _sortIndexNation = value;
                RaisePropertyChanged();
            }
        }

        public int SortIndexRank
        {
            get => _sortIndexRank;
            set
            {
                _sortIndexRank = value;
                RaisePropertyChanged();
            }
        }

        public int SortIndexScore
        {
            get => _sortIndexScore;
            set
            {
                _sortIndexScore = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<StartListCompetitorViewModel> StartList
        {
            get => _startList;
            set => SetProperty(ref _startList, value);
        }

        /// <summary>
        /// Competitors of the tie group currently being drawn, filled by
        /// CheckTieAndSendToDrawScreen and consumed in TieOrder order by OnSetNext and
        /// CalculateNextAndInPreparationCompetitors.
        /// </summary>
        public ObservableCollection<StartListCompetitorViewModel> TieCandidates { get; }

        public int TimesVisibleIndex
        {
            get => _timesVisibleIndex;
            set
            {
                _timesVisibleIndex = value;
                RaisePropertyChanged();
            }
        }

        public IStartListCompetitorViewModelFactory WrapperFactory { get; set; }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Pairs with the subscription at the end of OnNavigatedTo so only one tree handler is
            // active per visit.
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Unsubscribe(HandleCompetitionTreeSelectionChanged);
            PrismCommon.CallNavigatedFromRegions(RegionManager, CompetitionRegionNames.CompetitionStartListRegion,
                navigationContext);
            NavigationHelper.RemoveCompetitionTree(RegionManager);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Tie state from a previous visit is dropped so the draw starts fresh.
            HandleTieCandidates = false;
            IsTieRank = false;
            IsSecondSkaterSelectedForTie = false;
            RegionManager.RequestNavigate("GlobalActionsRegion", "StartListGlobalActionsView");

            NavigationHelper.AddCompetitionTree(RegionManager,
                new NavigationParameters
                {
                    {
                        NavigationParameterNames.CompetitionTreeSelectionSpecifierName,
                        CompetitionTreeSelectionSpecifier.CompetitionCategorySegment
                    },
                    {
                        NavigationParameterNames.TeamCompetitionTreeSelectionSpecifierName,
                        CompetitionTreeSelectionSpecifier.CompetitionCategorySegment
                    }
                });

            // The list is emptied before any load so old rows never show under a new selection; a
            // load still running is cancelled, and the continuation attached in LoadStartList then
            // starts a fresh one.
            ClearStartList();

            if (LoadTask != null)
            {
                if (!LoadTask.GetAwaiter().IsCompleted)
                {
                    _cancellationTokenSource?.Cancel();
                }
            }

            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleCompetitionTreeSelectionChanged);
        }

        public void AscendingStartList()
        {
            var startNumberCounter = 1;

            // Numbers run from 1 without gaps. A first segment orders by NocSort, then name; later
            // segments put the highest SortOrderAfterPreviousSegment first, so orders 5, 9 and 2
            // get start numbers 2, 1 and 3.
            var orderedItems = _selectedSegment.IsFirstSegment
                ? StartList.OrderBy(x => x.NocSort).ThenBy(x => x.DisplayName)
                : StartList.OrderByDescending(x => x.SortOrderAfterPreviousSegment);

            foreach (var item in orderedItems)
            {
                item.StartNumber = startNumberCounter++;
            }
        }

        /// <summary>
        /// Can-execute for both Save and Cancel; every evaluation also publishes the dirty state on
        /// EditStatusChangedEvent, so subscribers see the current edit status.
        /// </summary>
        public bool CanSaveOrCancel()
        {
            var isDirtyStatus = StartList.Any(e => e.IsDirty);
            EventAggregator.GetEvent<EditStatusChangedEvent>().Publish(isDirtyStatus);
            return isDirtyStatus;
        }

        public void ClearAllStartNumbers()
        {
            // Sets 0, not null; the next/in-preparation logic treats only null as having no start
            // number.
            foreach (var competitor in StartList)
            {
                competitor.StartNumber = 0;
            }
        }

        public void ClearLastGroupStartNumbers()
        {
            // This takes the skater with the highest start number that is set and nonzero, and
            // every skater sharing its draw group and sub-group is reset to 0.
            var lastItemWithStartNumber = StartList.Where(s => s.StartNumber != null && s.StartNumber != 0)
                .OrderByDescending(s => s.StartNumber)
                .FirstOrDefault();

            // If no row has a nonzero number the reference row is null, and CheckDrawGroups then
            // matches only rows whose draw group and sub-group orders are both null.
            foreach (var competitor in StartList.Where(s => CheckDrawGroups(s, lastItemWithStartNumber)))
            {
                competitor.StartNumber = 0;
            }
        }

        public void LoadStartList()
        {
            if (_selectedSegment == null)
            {
                return;
            }

            // A running load is cancelled instead of being joined by a second one; the
            // continuation below sees the cancelled task and starts the replacement with the
            // current selection.
            if (!IsTaskEmptyOrFinished())
            {
                _cancellationTokenSource?.Cancel();
            }
            else
            {
                LoadTask = LoadStartListAsync();
            }

            _awaiter = LoadTask.GetAwaiter();

            // Runs when LoadTask ends; a normal or faulted end does nothing, only a cancelled load
            // is restarted.
            _awaiter.OnCompleted(() =>
            {
                if (!LoadTask.IsCanceled)
                {
                    return;
                }

                LoadTask = LoadStartListAsync();
            });
        }

        public async void PatternDanceStartList()
        {
            // Cast requires every Competitor to be a SetStartListCompetitorDto at runtime,
            // otherwise it throws InvalidCastException.
            var startListCompetitors = StartList.Select(s => s.Competitor).Cast<SetStartListCompetitorDto>().ToList();

            var startOrderRequest = new SetStartOrderRequest
            {
                StartOrder = startListCompetitors,
                SegmentId = _selectedSegment.Id
            };

            // The order is computed by the server; being async void, callers do not wait for the
            // reply.
            var response = await _competitionHub.Invoke<StartOrderResponse>("GetStartOrderPatternDance", startOrderRequest);

            Application.Current.Dispatcher?.Invoke(() =>
            {
                foreach (var startListCompetitorDto in StartList)
                {
                    // Numbers are matched by competitor Id; rows absent from the response get a
                    // null start number.
                    startListCompetitorDto.StartNumber = response.StartOrder
                        .FirstOrDefault(dto => dto.Id == startListCompetitorDto.Competitor.Id)?.StartNumber;
                }

                // Asks WPF to re-evaluate command states after the bulk number change.
                CommandManager.InvalidateRequerySuggested();
            });
        }

        public void RandomStartList()
        {
            var rnd = new Random();
            var usedNumbers = new HashSet<int>();

            foreach (var competitor in StartList)
            {
                var number = rnd.Next(1, StartList.Count + 1);
                while (usedNumbers.Contains(number))
                {
                    number = rnd.Next(1, StartList.Count + 1);
                }

                competitor.StartNumber = number;
                usedNumbers.Add(number);
            }
        }

        public async void SaveStartList(bool fromButton = false)
        {
            // fromButton only matters for the pattern-dance question at the end; it arrives from
            // the start-number-entered path.
            var startListCompetitors = StartList.Select(s => s.Competitor).Cast<SetStartListCompetitorDto>().ToList();

            var startOrderRequest = new SetStartOrderRequest
            {
                StartOrder = startListCompetitors,
                SegmentId = _selectedSegment.Id
            };

            // async void, so callers do not wait for this reply and continue with the rows as they
            // are.
            var response = await _competitionHub.Invoke<StartOrderResponse>("SetStartOrder", startOrderRequest);

            // The server's returned order, not the one sent, is published to draw listeners.
            EventAggregator.GetEvent<DrawStartListChangeEvent>()
                .Publish(new DrawStartListChanges {StartOrder = response.StartOrder});

            Application.Current.Dispatcher?.Invoke(() =>
            {
                // Server-computed fields are copied back by Id; a competitor missing from the
                // response gets no times flag, null bests and the default qualification mark.
                foreach (var model in StartList)
                {
                    var savedCompetitor = response.StartOrder.FirstOrDefault(dto => dto.Id == model.Competitor.Id);

                    var enableNoTimesCalculated = savedCompetitor?.EnableNoTimesCalculated ?? false;
                    if (enableNoTimesCalculated != model.EnableNoTimesCalculated)
                    {
                        model.EnableNoTimesCalculated = enableNoTimesCalculated;
                    }

                    model.CurrentSeasonBest = savedCompetitor?.CurrentSeasonBest;
                    model.CurrentPersonalBest = savedCompetitor?.CurrentPersonalBest;
                    model.ManuallyQualifiedForNextRound = savedCompetitor?.ManuallyQualifiedForNextRound ??
                                                          default(ManuallyQualificationMarkDto);
                }

                // Rows are marked clean after the copy, which disables Save and Cancel on the
                // requery below.
                StartList.ForEach(model => model.IsDirty = false);
                SetStatusInfo();

                CommandManager.InvalidateRequerySuggested();
            });

            // An error is shown only after the rows were already updated and marked clean.
            if (response.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Warning, response.ErrorMessage);
                return;
            }

            if (!_selectedSegment.IsPatternDance)
            {
                return;
            }

            // The question appears only for a pattern-dance segment when every returned competitor
            // has a positive start number or is not active, the save came from a start-number
            // entry, and the next segment is also a pattern dance; confirming runs
            // SetStartOrderNextPatternDance.
            if (response.StartOrder.All(dto => dto.StartNumber > 0 || dto.Status != CompetitorStatus.Active) &&
                fromButton && response.NextSegmentIsPatternDance)
            {
                PrismMessageBox.AskUserConfirmation(Infrastructure.Properties.Properties.StartingOrder,
                    Infrastructure.Properties.Properties.CalculatePatternDanceStartListExplanation,
                    SetStartOrderNextPatternDance);
            }
        }

        private void AddToStartList(StartListCompetitorViewModel viewModel)
        {
            // Collection changes must happen on the dispatcher thread, so calls from the
            // background load are marshalled; without an Application the add runs directly.
            if (Application.Current == null || Application.Current.Dispatcher.CheckAccess())
            {
                StartList.Add(viewModel);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() => { StartList.Add(viewModel); });
            }
        }

        private StartListCompetitorViewModel CalculateInPreparationCompetitor(
            StartListCompetitorViewModel nextCompetitor)
        {
            if (nextCompetitor == null)
            {
                return null;
            }

            // Nothing is in preparation once every row is active and numbered.
            if (StartList.All(s => s.Status == CompetitorStatus.Active && s.StartNumber != null))
            {
                return null;
            }

            List<StartListCompetitorViewModel> noStartNumberCandidates;

            // In an open draw or after a first segment the search starts just after the next
            // competitor and wraps to the top: for rows A, B, C, D with next C the order is D, A,
            // B, and the first active unnumbered row wins.
            if (IsOpenDraw || !_selectedSegment.IsFirstSegment)
            {
                var allCompetitors = StartList.Where(s => StartList.IndexOf(s) > StartList.IndexOf(nextCompetitor))
                    .Union(StartList.Where(s => StartList.IndexOf(s) < StartList.IndexOf(nextCompetitor))).Where(s =>
                        s.StartNumber == null && s.Status == CompetitorStatus.Active).ToList();

                return allCompetitors.Any()
                    ? allCompetitors.FirstOrDefault(IsValidCompetitorWithoutStartNumber)
                    : null;
            }

            // The last row with a world rank of 0 or less supplies the draw group and sub-group
            // that the tests below treat as the unranked group.
            var noRankCompetitor =
                StartList.LastOrDefault(s => s.WorldRank <= 0);

            // Other active, unnumbered rows in the same draw group and sub-group as the next
            // competitor.
            noStartNumberCandidates = StartList.Where(s =>
                s.Competitor.Id != nextCompetitor.Competitor.Id && s.Status == CompetitorStatus.Active &&
                CheckDrawGroups(s, nextCompetitor) && s.StartNumber == null).ToList();

            if (noStartNumberCandidates.Any())
            {
                // When the next competitor is in the unranked group, take the first unnumbered row
                // listed after it there; if the next competitor already has a number it is not in
                // that list, IndexOf gives -1 and the group's first row qualifies.
                if (CheckDrawGroups(nextCompetitor, noRankCompetitor))
                {
                    var allSkaterOfSameGroup = StartList.Where(s =>
                            s.Status == CompetitorStatus.Active && CheckDrawGroups(s, nextCompetitor) &&
                            s.StartNumber == null)
                        .ToList();

                    var result = allSkaterOfSameGroup.FirstOrDefault(s =>
                        s.StartNumber == null && allSkaterOfSameGroup.IndexOf(s) > allSkaterOfSameGroup.IndexOf(nextCompetitor));
                    if (result != null)
                        return result;

                    // Otherwise prefer the first candidate whose world rank number is at least the
                    // next competitor's, then any candidate.
                    return
                        noStartNumberCandidates.FirstOrDefault(s =>
                            s.StartNumber == null && s.WorldRank >= nextCompetitor.WorldRank) ??
                        noStartNumberCandidates.FirstOrDefault(s => s.StartNumber == null);
                }

                return noStartNumberCandidates.FirstOrDefault(s =>
                           s.StartNumber == null && s.WorldRank >= nextCompetitor.WorldRank) ??
                       noStartNumberCandidates.FirstOrDefault(s => s.StartNumber == null);
            }

            // With the group used up, move on only if some unnumbered row lies outside the
            // unranked group; when all remaining rows are unranked, or none remain, nothing is in
            // preparation.
            return !StartList.Where(s => s.StartNumber == null && s != nextCompetitor).All(s =>
                CheckDrawGroups(s, noRankCompetitor))
                ? StartList.FirstOrDefault(s => s != nextCompetitor && s.Status == CompetitorStatus.Active && s.StartNumber == null)
                : null;
        }

        private void CalculateNextAndInPreparationCompetitors(StartListCompetitorViewModel currentCompetitor,
            bool fromButton = false)
        {
            // A duplicate start number among active rows stops the calculation: the list is saved
            // and no next competitor is chosen.
            if (StartList.Where(s => s.Status == CompetitorStatus.Active && s.StartNumber != null)
                .GroupBy(s => s.StartNumber.Value).Where(g => g.Count() > 1).Any())
            {
                SaveStartList(fromButton);
                return;
            }

            // Once every active row is numbered the draw is over: save, clear the selection and
            // blank the draw screen.
            if (StartList.Where(s => s.Status == CompetitorStatus.Active).All(s => s.StartNumber != null))
            {
                SaveStartList(fromButton);
                SelectedCompetitor = null;
                EventAggregator.GetEvent<DrawSetNextSkaterEvent>()
                    .Publish(new DrawSetNextSkaterArgs
                        {NextCompetitor = string.Empty, InPreparationCompetitor = string.Empty, IsTie = false});
                return;
            }

            var noRankCompetitor =
                StartList.LastOrDefault(s => s.WorldRank <= 0);

            StartListCompetitorViewModel newNextCompetitor;
            StartListCompetitorViewModel newInPreparationCompetitor;

            // An open draw, or any segment after the first (ShowScoreColumn is set from that),
            // just walks forward through the list from the current competitor.
            if (IsOpenDraw || ShowScoreColumn)
            {
                newNextCompetitor = SetNextCompetitorInOpenDrawMode(currentCompetitor);
            }
            else
            {
                // Nun ist es so, dass wenn nur noch ein SK im gleichen Rang vorhanden ist,
                // wir dessen Startnummer nicht in die Preparationview schicken, sondern nur den Namen,
                // da wir beide zur gleichen Zeit anzeigen müssen. 
                // Daher setzen wir HandleTieCandidtes auf false
                if (HandleTieCandidates)
                {
                    if (TieCandidates.Count <= 0)
                    {
                        HandleTieCandidates = false;

                        return;
                    }

                    // Candidates are taken by ascending TieOrder, where a null TieOrder sorts
                    // ahead of any number; the taken one has its TieOrder cleared and leaves the
                    // group.
                    newNextCompetitor = TieCandidates.OrderBy(c => c.TieOrder).FirstOrDefault();

                    if (newNextCompetitor == null)
                    {
                        return;
                    }

                    newNextCompetitor.TieOrder = null;
                    TieCandidates.Remove(newNextCompetitor);

                    newInPreparationCompetitor = TieCandidates.OrderBy(c => c.TieOrder).FirstOrDefault();

                    // When the group is exhausted, preparation goes to the first row whose world
                    // rank is greater than the selected competitor's, and tie handling ends.
                    if (newInPreparationCompetitor == null)
                    {
                        newInPreparationCompetitor =
                            StartList.FirstOrDefault(s => s.WorldRank > SelectedCompetitor.WorldRank);
                        HandleTieCandidates = false;
                    }

                    // Saves, announces and selects, then returns without the group-end check
                    // further down.
                    SaveStartList();

                    CheckTieAndSendToDrawScreen(newNextCompetitor, newInPreparationCompetitor);
                    EventAggregator.GetEvent<SelectNextCompetitorEvent>().Publish(newNextCompetitor);

                    return;
                }

                // Closed draw: work within the current competitor's draw group and sub-group,
                // active rows only.
                var allCompetitors =
                    StartList.Where(s => CheckDrawGroups(s, currentCompetitor) && s.Status == CompetitorStatus.Active)
                        .ToList();

                // With that group fully numbered, move on only if unnumbered rows exist outside
                // the unranked group.
                if (allCompetitors.All(s => s.StartNumber != null))
                {
                    // Noch vorhandene WORLD RANKINGS abarbeiten
                    if (!StartList.Where(s => s.StartNumber == null)
                        .All(s => CheckDrawGroups(s, noRankCompetitor)))
                    {
                        newNextCompetitor =
                            StartList.FirstOrDefault(s => s.StartNumber == null && s.Status == CompetitorStatus.Active);
                    }
                    else
                    {
                        newNextCompetitor = null;
                    }
                }
                else
                {
                    // Es gibt also noch SK mit unbekanntem Rank
                    if (allCompetitors.All(s => s.WorldRank.Equals(0)))
                    {
                        newNextCompetitor = SetNextCompetitorInOpenDrawMode(currentCompetitor);
                    }
                    else
                    {
                        newNextCompetitor = allCompetitors.FirstOrDefault(s =>
                                                s.StartNumber == null && s.WorldRank >= currentCompetitor.WorldRank) ??
                                            allCompetitors.FirstOrDefault(s => s.StartNumber == null);
                    }
                }
            }

            // Preparation is derived from the chosen next competitor on every path that reaches
            // here; only the tie branch above has its own rule.
            newInPreparationCompetitor = CalculateInPreparationCompetitor(newNextCompetitor);

            if (newNextCompetitor != null)
            {
                CheckTieAndSendToDrawScreen(newNextCompetitor, newInPreparationCompetitor);
            }

            // Saved even when no next competitor was found.
            SaveStartList();

            // True when every unnumbered row sits in the unranked group, including when no
            // unnumbered row is left.
            var newInPreparationCompetitorIsNoRanking = StartList.Where(s => s.StartNumber == null)
                .All(s => CheckDrawGroups(s, noRankCompetitor));

            // Ende einer DrawGruppe erreicht, keine neue Nächste Startnummer setzen.
            // Restliche CompetitorViewModels ohne Startnummer müssen danach händisch gesetzt werden
            if (!IsOpenDraw && newInPreparationCompetitorIsNoRanking)
            {
                // If the chosen next competitor already has a number, or none was chosen, the
                // selection and draw screen are cleared instead.
                var anySkaterWithNoStartNumberLeft =
                    StartList.Where(s => s.StartNumber == null).Contains(newNextCompetitor);

                if (!anySkaterWithNoStartNumberLeft)
                {
                    SelectedCompetitor = null;
                    EventAggregator.GetEvent<SelectNextCompetitorEvent>()
                        .Publish(null);
                    EventAggregator.GetEvent<DrawSetNextSkaterEvent>()
                        .Publish(new DrawSetNextSkaterArgs
                            {InPreparationCompetitor = string.Empty, NextCompetitor = string.Empty});

                    return;
                }
            }

            // Selects the new next competitor in the view; the value may be null.
            EventAggregator.GetEvent<SelectNextCompetitorEvent>().Publish(newNextCompetitor);
        }

        private static bool CheckDrawGroups(StartListCompetitorViewModel competitor1,
            StartListCompetitorViewModel competitor2)
        {
            // Two rows match when both draw group order and sub-group order are equal; a null row
            // counts as null orders, so two null rows match.
            if (string.Equals(competitor1?.DrawGroupOrder, competitor2?.DrawGroupOrder))
            {
                return string.Equals(competitor1?.DrawSubGroupOrder, competitor2?.DrawSubGroupOrder);
            }

            return false;
        }

        private void CheckTieAndSendToDrawScreen(StartListCompetitorViewModel nextCompetitor,
            StartListCompetitorViewModel inPreparation)
        {
            var args = new DrawSetNextSkaterArgs();

            // While a tie group is being drawn, or after a first segment, ties are ignored and
            // plain names are sent.
            if (HandleTieCandidates || !_selectedSegment.IsFirstSegment)
            {
                args.NextCompetitor = nextCompetitor?.DisplayName;
                args.InPreparationCompetitor = inPreparation?.DisplayName;
                args.IsTie = false;
            }
            else
            {
                // First segment: nextCompetitor must not be null, as its WorldRank is read. Next
                // competitor tied, in-preparation not: if someone in that tie group is already
                // numbered, plain names go out; otherwise the whole group is announced as one
                // line, such as "A, B" for two rank-4 skaters, with no next name and IsTie set.
                if (_tieCandidates.ContainsKey(nextCompetitor.WorldRank) && inPreparation != null &&
                    !_tieCandidates.ContainsKey(inPreparation.WorldRank))
                {
                    if (_tieCandidates[nextCompetitor.WorldRank].Any(s => s.StartNumber.HasValue))
                    {
                        args.NextCompetitor = nextCompetitor.DisplayName;
                        args.InPreparationCompetitor = inPreparation.DisplayName;
                        args.IsTie = false;
                    }
                    else
                    {
                        IsTieRank = true;
                        args.NextCompetitor = string.Empty;
                        args.InPreparationCompetitor =
                            string.Join(", ", _tieCandidates[nextCompetitor.WorldRank].Select(s => s.DisplayName));
                        args.IsTie = IsTieRank;
                    }
                }
                else if (_tieCandidates.ContainsKey(nextCompetitor.WorldRank) && inPreparation != null &&
                         _tieCandidates.ContainsKey(inPreparation.WorldRank))
                {
                    if (_tieCandidates[nextCompetitor.WorldRank].Any(s => s.StartNumber.HasValue))
                    {
                        args.NextCompetitor = nextCompetitor.DisplayName;
                        args.InPreparationCompetitor =
                            string.Join(", ", _tieCandidates[inPreparation.WorldRank].Select(s => s.DisplayName));
                        TieCandidates.Clear();
                        TieCandidates.AddRange(_tieCandidates[inPreparation.WorldRank]);
                        args.IsTie = false;
                    }
                    else
                    {
                        IsTieRank = true;
                        args.NextCompetitor = string.Empty;
                        args.InPreparationCompetitor =
                            string.Join(", ", _tieCandidates[nextCompetitor.WorldRank].Select(s => s.DisplayName));
                        args.IsTie = IsTieRank;
                    }
                }
                else if (inPreparation != null && _tieCandidates.ContainsKey(inPreparation.WorldRank) &&
                         TieCandidates.Count == 0)
                {
                    IsTieRank = false;
                    TieCandidates.Clear();
                    TieCandidates.AddRange(_tieCandidates[inPreparation.WorldRank]);
                    args.NextCompetitor = nextCompetitor.DisplayName;
                    args.InPreparationCompetitor =
                        string.Join(", ", _tieCandidates[inPreparation.WorldRank].Select(s => s.DisplayName));
                    args.IsTie = IsTieRank;
                }
                else
                {
                    args.NextCompetitor = nextCompetitor.DisplayName;
                    args.InPreparationCompetitor = inPreparation != null ? inPreparation.DisplayName : string.Empty;
                    args.IsTie = false;
                    IsTieRank = false;
                }
            }

            EventAggregator.GetEvent<DrawSetNextSkaterEvent>().Publish(args);
        }

        private void ClearStartList()
        {
            // Same dispatcher rule as AddToStartList; called from the UI thread on navigation and
            // from the background load.
            if (Application.Current == null || Application.Current.Dispatcher.CheckAccess())
            {
                StartList.Clear();
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() => { StartList.Clear(); });
            }
        }

        private void FindTieCandidates()
        {
            _tieCandidates.Clear();

            // Rank 0 is skipped, so unranked rows never form a tie; ranks 3, 3, 5, 0, 0 give one
            // entry, 3 mapped to its two rows.
            var candidates = StartList.Where(s => s.WorldRank != 0).GroupBy(s => s.WorldRank)
                .Where(g => g.Count() > 1);

            foreach (var candidate in candidates)
            {
                _tieCandidates.Add(candidate.Key, new List<StartListCompetitorViewModel>());
                _tieCandidates[candidate.Key].AddRange(candidate);
            }
        }

        private void HandleCompetitionTreeSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedCompetition = args.SelectedCompetition;
            _selectedCategory = args.SelectedCategory;
            _selectedSegment = args.SelectedSegment;

            // A null competition leaves IsOpenDraw at its previous value.
            if (_selectedCompetition != null)
            {
                IsOpenDraw = _selectedCompetition.IsOpenDraw;
            }

            // Reload for the new selection, then blank the draw screen until a next competitor is
            // chosen again.
            LoadStartList();

            EventAggregator.GetEvent<DrawSetNextSkaterEvent>()
                .Publish(new DrawSetNextSkaterArgs
                    {NextCompetitor = string.Empty, InPreparationCompetitor = string.Empty, IsTie = false});
        }

        /// <summary>
        /// True when there is no load or it has ended in any way, so a new one may start.
        /// </summary>
        private bool IsTaskEmptyOrFinished()
        {
            return LoadTask == null || LoadTask.IsCanceled || LoadTask.IsCompleted || LoadTask.IsFaulted;
        }

        private static bool IsValidCompetitorWithoutStartNumber(StartListCompetitorViewModel competitor)
        {
            // Shared test for a row that can still be drawn: present, active and without a start
            // number.
            return competitor != null && competitor.StartNumber == null &&
                   competitor.Status == CompetitorStatus.Active;
        }

        private Task LoadStartListAsync()
        {
            // A new source per load; LoadStartList and OnNavigatedTo cancel through this field, so
            // it is set before the task starts.
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
            // Runs on the thread pool. The token given to Task.Run and checked below makes a
            // cancelled load end Canceled, the state LoadStartList watches for. The trailing
            // continuation disposes the source held in the field, and Unwrap hands back the inner
            // task so its Canceled or Faulted state reaches LoadTask.
            return Task.Run(async () =>
            {
                ClearStartList();

                if (_selectedSegment != null)
                {
                    var startListrequest = new GetStartListRequest
                    {
                        SegmentId = _selectedSegment.Id
                    };

                    var response =
                        await _competitionHub.Invoke<GetStartListResponse>("GetStartList", startListrequest);

                    // Checked after the reply and before each row, so a cancelled load stops
                    // adding rows of an old segment.
                    token.ThrowIfCancellationRequested();

                    // Draw listeners get the raw entries before the rows are built.
                    EventAggregator.GetEvent<DrawStartListEvent>()
                        .Publish(new DrawStartList {Entries = response.Entries});

                    foreach (var entry in response.Entries)
                    {
                        token.ThrowIfCancellationRequested();

                        AddToStartList(WrapperFactory.Create(entry));
                    }

                    // Follow-up work runs on the UI thread once all rows exist; tie groups are
                    // built before the next competitor is recomputed because that step reads them.
                    // Skipped when there is no Application.
                    Application.Current?.Dispatcher.Invoke(() =>
                    {
                        EventAggregator.GetEvent<EditStatusChangedEvent>().Publish(false);

                        SetStatusInfo();
                        SetColumnVisibilityAndSorting();
                        FindTieCandidates();

                        if (_selectedCompetitor != null)
                        {
                            CalculateNextAndInPreparationCompetitors(_selectedCompetitor);
                        }
                    });
                }
            }, token).ContinueWith(task => { _cancellationTokenSource?.Dispose(); return task; }).Unwrap();
        }

        private void OnNextAndInPreparationReceived(DrawSetNextSkaterArgs args)
        {
            // Mirrors whatever was last published on DrawSetNextSkaterEvent, including this
            // class's own announcements.
            NextCompetitor = args.NextCompetitor;
            InPreparationCompetitor = args.InPreparationCompetitor;
        }

        private void OnSetNext(StartListCompetitorViewModel parameter)
        {
            // The parameter is unused; this starts or continues drawing the current tie group. The
            // lowest TieOrder becomes next, and the next candidate that still has a TieOrder goes
            // to preparation.
            HandleTieCandidates = true;
            IsTieRank = false;

            var newNextCompetitor = TieCandidates.OrderBy(c => c.TieOrder).FirstOrDefault();
            TieCandidates.Remove(newNextCompetitor);
            var newInPreparationCompetitor = TieCandidates.Where(c => c.TieOrder.HasValue).OrderBy(c => c.TieOrder)
                .FirstOrDefault();

            // Published before the null check, so an empty group clears the view's next selection.
            EventAggregator.GetEvent<SelectNextCompetitorEvent>().Publish(newNextCompetitor);

            if (newNextCompetitor == null)
            {
                return;
            }

            newNextCompetitor.TieOrder = null;

            var args = new DrawSetNextSkaterArgs
            {
                NextCompetitor = newNextCompetitor.DisplayName,
                InPreparationCompetitor = newInPreparationCompetitor != null
                    ? newInPreparationCompetitor.DisplayName
                    : string.Empty
            };

            EventAggregator.GetEvent<DrawSetNextSkaterEvent>().Publish(args);
        }

        private void OnStartNumberEntered(bool unused)
        {
            // The event value is ignored; fromButton reaches SaveStartList only through the
            // duplicate-number and all-numbered saves of the calculation.
            CalculateNextAndInPreparationCompetitors(_selectedCompetitor, true);
        }

        private void SetColumnVisibilityAndSorting()
        {
            // Needs all three tree selections; otherwise the columns keep their last settings.
            if (_selectedSegment == null || _selectedCategory == null || _selectedCompetition == null)
            {
                return;
            }

            // Score and rank sort only after a first segment. The draw column shows only for the
            // EKC segment type, and the sub-group column only when an entry is in the draw group.
            ShowScoreColumn = !_selectedSegment.IsFirstSegment;
            ShowDrawColumn = _selectedSegment.SegmentType == SegmentTypeDto.EKC;
            ShowDrawSubColumn = StartList.Any(s => s.DrawGroup.Equals(DrawGroupDto.DrawGroup));
            ShowManuallyQColumn = !_selectedCompetition.IsTeamCompetition && !_selectedSegment.IsLastSegment;
            DrawGroupVisibleIndex = 6;
            DrawSubGroupVisibleIndex = 6;
            TimesVisibleIndex = 6;

            // An open draw sorts by nation then name only and returns, so everything below handles
            // closed draws.
            if (IsOpenDraw)
            {
                SortIndexDrawGroup = -1;
                SortIndexDrawSubGroup = -1;
                SortIndexRank = -1;
                SortIndexScore = -1;
                SortIndexNation = 0;
                SortIndexName = 1;
                return;
            }
            else
            {
                // Draw sorting is off when no row has a draw group; otherwise the draw column
                // sorts first and the sub-group column right after it, giving indexes 0 and 1 when
                // both are shown.
                if (StartList.All(s => s.DrawGroup.Equals(DrawGroupDto.None)))
                {
                    SortIndexDrawGroup = -1;
                    SortIndexDrawSubGroup = -1;
                }
                else
                {
                    SortIndexDrawGroup = ShowDrawColumn ? 0 : -1;
                    SortIndexDrawSubGroup = ShowDrawSubColumn ? SortIndexDrawGroup + 1 : -1;
                }
            }

            // _isOpenDraw backs IsOpenDraw, which returned above when true, so the closed-draw
            // branch runs: rank sorts at index 1 in a first segment, score at index 1 later, and
            // name and nation are off.
            if (_isOpenDraw)
            {
                SortIndexDrawGroup = -1;
                SortIndexRank = -1;
                SortIndexScore = -1;
                SortIndexNation = 0;
                SortIndexName = 1;
            }
            else
            {
                if (StartList.All(s => s.DrawGroup.Equals(DrawGroupDto.None)))
                {
                    SortIndexDrawGroup = -1;
                }
                else
                {
                    SortIndexDrawGroup = ShowDrawColumn ? 0 : -1;
                }

                SortIndexRank = !ShowScoreColumn ? 1 : -1;
                SortIndexScore = ShowScoreColumn ? 1 : -1;
                SortIndexName = -1;
                SortIndexNation = -1;
            }

            // Labels append the previous segment's short name to the localized prefixes.
            ScoreColumnLabel = Infrastructure.Properties.Properties.ScoreAfter + " " +
                               _selectedSegment.PreviousShortName;
            RankColumnLabel = Infrastructure.Properties.Properties.RankAfter + " " + _selectedSegment.PreviousShortName;
        }

        private StartListCompetitorViewModel SetNextCompetitorInOpenDrawMode(StartListCompetitorViewModel competitor)
        {
            // No active unnumbered row left: the selection is cleared and null returned.
            if (!StartList.Any(s => s.StartNumber == null && s.Status == CompetitorStatus.Active))
            {
                SelectedCompetitor = null;
                return null;
            }

            // Walks forward from the given row, itself included. Past the end the row becomes
            // null, IndexOf(null) is -1 and the walk restarts at row 0, so a null or unknown start
            // begins at the top, and the loop ends at the first active unnumbered row, which the
            // check above guarantees exists.
            while (!IsValidCompetitorWithoutStartNumber(competitor))
            {
                var index = StartList.IndexOf(competitor);
                competitor = index < StartList.Count - 1 ? StartList[index + 1] : null;
            }

            return competitor;
        }
        /// <summary>
        /// Runs after the user confirms the pattern-dance question; sends the current segment id to
        /// the server and shows any error as a warning.
        /// </summary>
        private async void SetStartOrderNextPatternDance()
        {
            var patternDanceRequest = new SetStartOrderNextPatternDanceRequest
            {
                SegmentId = _selectedSegment.Id,
            };

            var response =
                await _competitionHub.Invoke<Response>("SetStartOrderNextPatternDance",
                    patternDanceRequest);

            if (response.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Warning, response.ErrorMessage);
            }
        }

        private void SetStatusInfo()
        {
            // Recounted after every load and save; active rows are not counted in any of the three
            // totals.
            ItemCountWd = StartList.Count(s => s.Status.Equals(CompetitorStatus.WithDrawn));
            ItemCountDsq = StartList.Count(s => s.Status.Equals(CompetitorStatus.Disqualified));
            ItemCountDqb = StartList.Count(s => s.Status.Equals(CompetitorStatus.DisqualifiedForUnsportsmanlike));
        }
    }
}
