/*
 * Drives a WPF draw screen that shows a category's start list filling slot by slot as start
 * numbers are drawn. Prism events feed it: tree selection stores the competition, category and
 * segment, a published start list replaces the stored entries and triggers Refresh, and change
 * messages patch single slots in place. Refresh runs FillList, which fetches draw group and warmup
 * group data from the hubs, builds placeholder rows on a background task and then reveals drawn
 * competitors one at a time through the dispatcher. StartList, the stored entries and the current
 * task are shared between the UI thread and that task.
 */
using AutoMapper;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ServiceContracts.TimeSchedule;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace MelbeVex.Ui.Draw.ViewModels
{
    /// <summary>
    /// Activation through IActiveAware is what starts loading: setting IsActive to true loads the
    /// draw settings, and that in turn calls Refresh, so nothing is shown until the view becomes
    /// active.
    /// </summary>
    public class DrawScreenDrawViewModel : ViewModelBase, Prism.IActiveAware, INavigationAware
    {
        #region Fields

        private readonly IHubProxy _competitionHub;
        /// <summary>
        /// Holds the latest published entries in their draw order. Its Entries list is replaced by
        /// PublishDrawStartList and updated item by item by PublishDrawStartListChanges.
        /// </summary>
        private readonly DrawStartList _drawStartList;
        private readonly IHubProxy _settingsHub;
        private readonly IHubProxy _timeScheduleHub;
        /// <summary>
        /// Lock handed to WPF for StartList, so the background fill task can add rows while the UI
        /// is bound to the collection.
        /// </summary>
        private readonly object _startListLock = new object();
        /// <summary>
        /// Source for the fill that is running. FillList replaces it with a fresh source, and
        /// Refresh cancels it to stop a fill that is still in progress.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Kept so Refresh can attach its restart continuation to whichever task is current.
        /// </summary>
        private TaskAwaiter _awaiter;
        private string _backgroundImagePath;
        private int _columnCount;
        private DrawGroupDto _currentDrawGroup;
        /// <summary>
        /// Group sizes for the selected category, fetched by FillList. CalcDrawGroupString reads
        /// it, so it must be loaded before any placeholder row is labelled.
        /// </summary>
        private GetDrawGroupInfoResponse _currentDrawInfos;
        /// <summary>
        /// Warmup schedule for the selected segment. It stays null until a segment's schedule has
        /// been fetched, and CalcWarmupGroup then returns 0.
        /// </summary>
        private GetWarmupGroupsResponse _currentSegmentSchedule;
        /// <summary>
        /// Refers first to the outer task returned by FillList and then, once FillList resumes, to
        /// the background fill and its continuation.
        /// </summary>
        private Task _currentTask;
        private bool _drawFinished;
        private string _drawGroupString;
        private string _inPreparationCompetitor;
        private bool _isActive;
        private bool _isOpenDraw;
        private bool _isTie;
        private string _logoOnePath;
        private string _logoTwoPath;
        private string _nextCompetitor;
        private int _rowCount;
        private CategoryDto _selectedCategory;
        private CompetitionDto _selectedCompetition;
        private SegmentDto _selectedSegment;
        private bool _showLogoOne;
        private bool _showLogoTwo;
        private bool _showNextSkater;

        #endregion

        #region Properties

        public string BackgroundImagePath
        {
            get => _backgroundImagePath;
            set
            {
                _backgroundImagePath = value;
                RaisePropertyChanged();
            }
        }

        public int ColumnCount
        {
            get => _columnCount;
            set
            {
                _columnCount = value;
                RaisePropertyChanged();
            }
        }

        public DrawGroupDto CurrentDrawGroup
        {
            get => _currentDrawGroup;
            set
            {
                _currentDrawGroup = value;
                RaisePropertyChanged();
            }
        }

        public bool DrawFinished
        {
            get => _drawFinished;
            set
            {
                _drawFinished = value;
                RaisePropertyChanged();
            }
        }

        public string DrawGroupString
        {
            get => _drawGroupString;
            set
            {
                _drawGroupString = value;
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

        /// <summary>
        /// Unlike the other properties, the setter raises neither PropertyChanged nor
        /// IsActiveChanged. Setting it to true starts LoadSettings, which ends in a Refresh.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;
                if (value)
                {
                    LoadSettings();
                }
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

        public bool IsTie
        {
            get => _isTie;
            set
            {
                _isTie = value;
                RaisePropertyChanged();
            }
        }

        public string LogoOnePath
        {
            get => _logoOnePath;
            set
            {
                _logoOnePath = value;
                RaisePropertyChanged();
            }
        }

        public string LogoTwoPath
        {
            get => _logoTwoPath;
            set
            {
                _logoTwoPath = value;
                RaisePropertyChanged();
            }
        }

        public string NextCompetitor
        {
            get => _nextCompetitor;
            set
            {
                _nextCompetitor = value;
                RaisePropertyChanged();
            }
        }

        public int RowCount
        {
            get => _rowCount;
            set
            {
                _rowCount = value;
                RaisePropertyChanged();
            }
        }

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

        public SegmentDto SelectedSegment
        {
            get => _selectedSegment;
            set
            {
                _selectedSegment = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowLogoOne
        {
            get => _showLogoOne;
            set
            {
                _showLogoOne = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowLogoTwo
        {
            get => _showLogoTwo;
            set
            {
                _showLogoTwo = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowNextSkater
        {
            get => _showNextSkater;
            set
            {
                _showNextSkater = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// One row per position in the draw. Rows start as placeholders, and a drawn competitor
        /// replaces the row at index StartNumber - 1.
        /// </summary>
        public ObservableCollection<CompetitorWrapper> StartList { get; set; }

        #endregion

        /// <summary>
        /// Every subscription uses a handler on this instance, so the events drive this view model
        /// for as long as the aggregator keeps it.
        /// </summary>
        public DrawScreenDrawViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            StartList = new ObservableCollection<CompetitorWrapper>();
            // WPF takes _startListLock before reading StartList, so the additions made inside lock
            // blocks on the fill task do not collide with the bound view.
            BindingOperations.EnableCollectionSynchronization(StartList, _startListLock);

            _competitionHub = factory.GetCompetitionHub();
            _settingsHub = factory.GetSettingsHub();
            _timeScheduleHub = factory.GetTimeScheduleHub();

            // Starts with an empty entry list, so a fill that runs before any list has been
            // published builds an empty grid.
            _drawStartList = new DrawStartList { Entries = new List<StartListCompetitorDto>() };
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelection);
            eventAggregator.GetEvent<DrawSetNextSkaterEvent>().Subscribe(OnNextAndPreparationReceived);
            eventAggregator.GetEvent<DrawSettingsSavedEvent>().Subscribe(x => LoadSettings());
            eventAggregator.GetEvent<DrawStartListEvent>().Subscribe(PublishDrawStartList);
            eventAggregator.GetEvent<DrawStartListChangeEvent>().Subscribe(PublishDrawStartListChanges);
        }

        #region Events

        /// <summary>
        /// Returning true makes Prism reuse this one instance for every navigation to the view.
        /// </summary>
        bool INavigationAware.IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        void INavigationAware.OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        void INavigationAware.OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public event EventHandler IsActiveChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the grid from the stored entries. When no fill is running it starts one. When a
        /// fill is running it cancels that fill, and the continuation below starts a new one once
        /// the cancelled task ends.
        /// </summary>
        public void Refresh()
        {
            if (!IsActive)
            {
                return;
            }

            // The flags are reset before the segment check, so a screen with no selected segment
            // still clears its finished and tie state.
            DrawFinished = false;
            ColumnCount = 0;
            IsTie = false;
            if (_selectedSegment == null)
            {
                return;
            }

            if (!IsTaskEmptyOrFinished())
            {
                _cancellationTokenSource?.Cancel();
            }
            else
            {
                _currentTask = FillList();
            }

            // The continuation reads _currentTask when it runs, not when it is attached. It
            // restarts the fill only if that task ended as cancelled, so a fill that completes
            // normally is not repeated.
            _awaiter = _currentTask.GetAwaiter();
            _awaiter.OnCompleted(() =>
            {
                if (!_currentTask.IsCanceled)
                {
                    return;
                }

                _currentTask = FillList();
            });
        }

        /// <summary>
        /// Puts a drawn competitor into its slot on the UI thread. A start number of 0 means not
        /// yet drawn, and a number beyond the grid has no slot, so both are ignored. For example,
        /// start number 3 fills StartList[2].
        /// </summary>
        private void AddCompetitor(SetStartListCompetitorDto competitor)
        {
            Application.Current.Dispatcher?.Invoke(() =>
            {
                int startNumber = competitor.StartNumber;
                if (startNumber == 0 || StartList.Count < startNumber)
                {
                    return;
                }

                StartList[startNumber - 1] = Mapper.Map<CompetitorWrapper>(competitor);
                // The warmup group is recomputed from the start number because the mapped wrapper
                // is a new object.
                StartList[startNumber - 1].WarmupGroup = CalcWarmupGroup(startNumber);
            });
        }

        /// <summary>
        /// Maps a 1-based position to a draw group label by walking cumulative group sizes. For
        /// example, with 3 not ranked, 4 ranked, 5 remaining, 6 second last and 6 last, positions
        /// 1–3 are EarlierGroupNotRanked, 4–7 EarlierGroupRanked, 8–12 LaterGroupRemaining, 13–18
        /// SecondLaterGroup, 19–24 LaterGroup, and 25 and above None.
        /// </summary>
        private string CalcDrawGroupString(int i)
        {
            if (i <= _currentDrawInfos.SkatersNotRanked)
            {
                return EnumHelper.Description(DrawGroupDto.EarlierGroupNotRanked);
            }
            if (i > _currentDrawInfos.SkatersNotRanked &&
                i <= _currentDrawInfos.SkatersNotRanked + _currentDrawInfos.SkatersRanked)
            {
                return EnumHelper.Description(DrawGroupDto.EarlierGroupRanked);
            }
            if (i > _currentDrawInfos.SkatersNotRanked + _currentDrawInfos.SkatersRanked &&
                i <= _currentDrawInfos.SkatersNotRanked + _currentDrawInfos.SkatersRanked +
                _currentDrawInfos.RemainingSkaters)
            {
                return EnumHelper.Description(DrawGroupDto.LaterGroupRemaining);
            }
            if (i > _currentDrawInfos.SkatersNotRanked + _currentDrawInfos.SkatersRanked +
                _currentDrawInfos.RemainingSkaters &&
                i <= _currentDrawInfos.SkatersNotRanked + _currentDrawInfos.SkatersRanked +
                _currentDrawInfos.RemainingSkaters + _currentDrawInfos.SecondLastGroupToSkate)
            {
                return EnumHelper.Description(DrawGroupDto.SecondLaterGroup);
            }
            return i > _currentDrawInfos.SkatersNotRanked + _currentDrawInfos.SkatersRanked +
                       _currentDrawInfos.RemainingSkaters + _currentDrawInfos.SecondLastGroupToSkate &&
                   i <= _currentDrawInfos.SkatersNotRanked + _currentDrawInfos.SkatersRanked +
                   _currentDrawInfos.RemainingSkaters + _currentDrawInfos.SecondLastGroupToSkate +
                   _currentDrawInfos.LastGroupToSkate
                ? EnumHelper.Description(DrawGroupDto.LaterGroup)
                : EnumHelper.Description(DrawGroupDto.None);
        }

        /// <summary>
        /// Finds the warmup group holding a 1-based position from running totals of group sizes.
        /// For example, groups 1, 2 and 3 with 6, 6 and 5 skaters give position 7 → group 2 (6 &lt;
        /// 7 ≤ 12). Position 18 falls past the last total and returns 0.
        /// </summary>
        private int CalcWarmupGroup(int skaterIndex)
        {
            var warmupGroups = _currentSegmentSchedule?.WarmupGroups;
            if (warmupGroups == null)
            {
                return 0;
            }

            var accumulateSkaters = 0;
            foreach (var warmupGroup in warmupGroups)
            {
                accumulateSkaters += warmupGroup.GroupCount;
                if (skaterIndex <= accumulateSkaters)
                {
                    return warmupGroup.GroupNumber;
                }
            }

            return 0;
        }

        /// <summary>
        /// Hides the label only for entries whose draw group is Old. A null entry still shows it.
        /// </summary>
        private static bool CanShowDrawGroupInfoString(StartListCompetitorDto startListCompetitorDto)
        {
            return startListCompetitorDto == null || startListCompetitorDto.DrawGroup != DrawGroupDto.Old;
        }

        /// <summary>
        /// Runs up to the first hub call synchronously, which clears the grid and sets the column
        /// layout. After the data is fetched, it hands the row building to a background task and
        /// returns that task.
        /// </summary>
        private async Task<Task> FillList()
        {
            // A local copy is kept so the continuation disposes the source created by this fill,
            // even if a later Refresh has already replaced the field.
            var cancellationTokenSource = new CancellationTokenSource();
            _cancellationTokenSource = cancellationTokenSource;
            var token = cancellationTokenSource.Token;
            DrawFinished = false;
            CurrentDrawGroup = DrawGroupDto.None;
            StartList.Clear();
            // Only Active entries get rows, so inactive entries take up no slot and are not
            // counted for the layout.
            var validList = _drawStartList.Entries.Where(e => e.Status == CompetitorStatus.Active).ToList();
            // Up to 28 rows fit in 2 columns of 14. Beyond that, 3 columns are used with at least
            // 14 rows. For example, 50 entries give Ceiling(50 / 3.0) = 17 rows, and 40 entries
            // give 14.
            ColumnCount = validList.Count <= 28 ? 2 : 3;
            RowCount = ColumnCount == 2 ? 14 : Math.Max((int)Math.Ceiling(validList.Count / 3.0), 14);
            GetEntriesRequest drawGroupInfosRequest = new GetEntriesRequest
            {
                CategoryId = _selectedCategory.Id
            };
            _currentDrawInfos =
                await _competitionHub.Invoke<GetDrawGroupInfoResponse>("GetDrawGroupInfo", drawGroupInfosRequest);

            if (_selectedSegment != null)
            {
                GetWarmupGroupRequest warmupGroupRequest = new GetWarmupGroupRequest
                {
                    SegmentId = _selectedSegment.Id
                };
                _currentSegmentSchedule =
                await _timeScheduleHub.Invoke<GetWarmupGroupsResponse>("GetWarmupGroups", warmupGroupRequest);
            }

            _currentTask = Task.Run(() =>
                {
                    var firstOrDefault = validList.FirstOrDefault();
                    // The placeholders are built in reverse draw order, so row i + 1 takes its
                    // fixed Old label from the entry at that reversed position. Other entries get
                    // a label from the position in the group sizes.
                    validList.Reverse();
                    for (var i = 0; i < validList.Count; i++)
                    {
                        // Checked before each row, so a cancelled fill stops partway and leaves
                        // whatever rows were already added.
                        token.ThrowIfCancellationRequested();
                        var skater = validList[i];
                        lock (_startListLock)
                        {
                            StartList.Add(new CompetitorWrapper
                            {
                                Index = i + 1,
                                DrawGroupInfoString = skater.DrawGroup == DrawGroupDto.Old
                                    ? GetDrawGroupString(skater)
                                    : CalcDrawGroupString(i + 1),
                                ShowDrawGroupInfoString = CanShowDrawGroupInfoString(skater),
                                WarmupGroup = CalcWarmupGroup(i + 1)
                            });
                        }
                    }

                    // Restores the original order, which PublishDrawStartListChanges also relies
                    // on when it pairs rows with reversed entries.
                    validList.Reverse();
                    // Drawn competitors are revealed in start number order, with an 80 ms pause
                    // between them, so the grid fills visibly one slot at a time. Entries with
                    // start number 0 fall through AddCompetitor unchanged.
                    foreach (var competitor in validList.OrderBy(c => c.StartNumber))
                    {
                        token.ThrowIfCancellationRequested();
                        AddCompetitor(competitor);
                        Thread.Sleep(80);
                    }

                    // When something is drawn, the current group is worked out from the lowest
                    // drawn start number. When nothing is drawn, the first entry in draw order
                    // sets the group directly.
                    if (StartList.Any(s => s.StartNumber > 0))
                    {
                        MarkCurrentDrawGroup(StartList.Where(s => s.StartNumber > 0).Min(s => s.StartNumber),
                            _drawStartList.Entries);
                    }
                    else
                    {
                        CurrentDrawGroup = firstOrDefault?.DrawGroup ?? DrawGroupDto.None;
                        DrawGroupString = GetDrawGroupString(firstOrDefault);
                    }
                }, token)
                .ContinueWith(t =>
                {
                    Application.Current.Dispatcher?.Invoke(SetDrawFinished);
                    cancellationTokenSource.Dispose();
                }, token);

            return _currentTask;
        }

        /// <summary>
        /// C# concatenation treats the null parts as empty strings, so a null entry gives " - ".
        /// </summary>
        private static string GetDrawGroupString(StartListCompetitorDto startListCompetitorDto)
        {
            return startListCompetitorDto?.DrawGroupString + " - " + startListCompetitorDto?.DrawSubGroupString;
        }

        /// <summary>
        /// True when there is no task or the current one has ended, whether normally, by
        /// cancellation or by fault.
        /// </summary>
        private bool IsTaskEmptyOrFinished()
        {
            return _currentTask == null || _currentTask.IsCanceled ||
                   _currentTask.IsCompleted || _currentTask.IsFaulted;
        }

        /// <summary>
        /// Reached both when the view becomes active and when the draw settings are saved. It
        /// checks IsActive again after the await because activity can change while the call is
        /// pending.
        /// </summary>
        private async void LoadSettings()
        {
            DrawSettingsRequest drawSettingsRequest = new DrawSettingsRequest();
            var drawSettingsResponse =
                   await _settingsHub.Invoke<DrawSettingsResponse>("GetDrawSettings", drawSettingsRequest);
            ShowLogoOne = drawSettingsResponse.ShowLogoOne;
            ShowLogoTwo = drawSettingsResponse.ShowLogoTwo;
            LogoOnePath = drawSettingsResponse.DrawLogoOnePath;
            LogoTwoPath = drawSettingsResponse.DrawLogoTwoPath;
            BackgroundImagePath = drawSettingsResponse.DrawBackgroundPath;
            if (IsActive)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Chooses the group that is being drawn now. If every row is drawn, there is none. If no
        /// row is drawn, it is the first entry's group. If some rows are drawn, it comes from the
        /// row at lastStartNumber.
        /// </summary>
        private void MarkCurrentDrawGroup(int lastStartNumber, IList<StartListCompetitorDto> startOrder)
        {
            // A position past the grid leaves the current group unchanged.
            if (lastStartNumber > StartList.Count)
            {
                return;
            }

            if (StartList.All(s => s.StartNumber > 0))
            {
                CurrentDrawGroup = DrawGroupDto.None;
            }
            else if (!StartList.Any(s => s.StartNumber > 0))
            {
                var firstCompetitor = startOrder.FirstOrDefault();
                CurrentDrawGroup = firstCompetitor?.DrawGroup ?? DrawGroupDto.None;
                DrawGroupString = GetDrawGroupString(firstCompetitor);
            }
            else if (lastStartNumber == 0)
            {
                var maxIndex = StartList.Where(s => s.StartNumber == 0).Max(s => s.Index);
                MarkCurrentDrawGroup(maxIndex + 1, startOrder);
            }
            else
            {
                var currentSkater = StartList[lastStartNumber - 1];
                // If any entry with the same group and subgroup text is still undrawn, that group
                // is still open and stays current. Otherwise the first undrawn entry in draw order
                // names the next group.
                if (startOrder.Any(e => (string.Equals(e.DrawGroupString, currentSkater.DrawGroupString)) &&
                                        (string.Equals(e.DrawSubGroupString, currentSkater.DrawSubGroupString)) &&
                                        e.StartNumber == 0))
                {
                    CurrentDrawGroup = currentSkater.DrawGroup ?? DrawGroupDto.None;
                    DrawGroupString = GetDrawGroupString(currentSkater);
                }
                else
                {
                    var competitorDto = startOrder.FirstOrDefault(dto => dto.StartNumber == 0);
                    CurrentDrawGroup = competitorDto?.DrawGroup ?? DrawGroupDto.None;
                    DrawGroupString = GetDrawGroupString(competitorDto);
                }
            }
        }

        private void OnNextAndPreparationReceived(DrawSetNextSkaterArgs args)
        {
            NextCompetitor = args.NextCompetitor;
            InPreparationCompetitor = args.InPreparationCompetitor;
            // The next skater is shown only while there is no tie.
            ShowNextSkater = !args.IsTie;
            IsTie = args.IsTie;
        }

        /// <summary>
        /// Only stores the selection and does not refresh. IsOpenDraw keeps its previous value when
        /// no competition is selected.
        /// </summary>
        private void OnTreeSelection(SelectedCompetitionTreeItemChangedArgs args)
        {
            SelectedCompetition = args.SelectedCompetition;
            SelectedCategory = args.SelectedCategory;
            SelectedSegment = args.SelectedSegment;
            if (SelectedCompetition != null)
            {
                IsOpenDraw = SelectedCompetition.IsOpenDraw;
            }
        }

        private void PublishDrawStartList(DrawStartList args)
        {
            // The incoming entries are mapped into new objects. Later change messages update these
            // copies in place, not the published ones.
            _drawStartList.Entries = new List<StartListCompetitorDto>(args.Entries.Select(Mapper.Map<StartListCompetitorDto>));

            if (IsActive)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Applies incremental draw results without rebuilding the grid. It adds newly drawn start
        /// numbers, turns rows whose start number vanished back into placeholders, and then updates
        /// the current group and the finished flag.
        /// </summary>
        private void PublishDrawStartListChanges(DrawStartListChanges args)
        {
            // Nothing is patched before a fill has built rows.
            if (StartList.Count == 0 || _drawStartList == null)
            {
                return;
            }

            // The changes are matched to stored entries by position, so Entries must have at least
            // as many items as StartOrder.
            for (var index = 0; index < args.StartOrder.Count; index++)
            {
                Mapper.Map(args.StartOrder[index], _drawStartList.Entries[index]);
            }

            var startedSkaters = _drawStartList.Entries.Where(e => e.StartNumber != 0)
                .Select(c => c.StartNumber).ToList();
            // Keeps the start numbers that are drawn in the entries but not yet shown in a row.
            // Except also drops any duplicates.
            var newStartNumbers = startedSkaters.Except(StartList.Where(s => s.StartNumber != 0).Select(s => s.StartNumber))
                .ToList();

            foreach (var startNumber in newStartNumbers)
            {
                if (startNumber == 0)
                {
                    return;
                }

                // Invoke runs each slot update on the UI thread and waits for it, so the snapshot
                // taken below already contains these updates.
                Application.Current.Dispatcher?.Invoke(() =>
                {
                    if (startNumber > StartList.Count)
                    {
                        return;
                    }

                    StartList[startNumber - 1] =
                        Mapper.Map<CompetitorWrapper>(_drawStartList.Entries.FirstOrDefault(e =>
                            e.StartNumber == startNumber));
                    StartList[startNumber - 1].WarmupGroup = CalcWarmupGroup(startNumber);
                    // Flags the row as newly drawn, unlike the rows filled during FillList.
                    StartList[startNumber - 1].TriggerMarking();
                });
            }

            // Snapshot used to find each removed start number's row position. The rows were built
            // from reversed entries, so the same position in reversedEntries supplies the fixed
            // Old label.
            var listCopy = new List<StartListCompetitorDto>(StartList);
            var reversedEntries = new List<StartListCompetitorDto>(_drawStartList.Entries);
            reversedEntries.Reverse();
            var listStarted = StartList.Select(s => s.StartNumber).ToList();
            var listPlanned = _drawStartList.Entries.Select(e => e.StartNumber).ToList();
            // Start numbers that are shown but no longer present in the entries. The 0s of
            // placeholder rows are skipped below.
            var excepts = listStarted.Except(listPlanned).ToList();
            foreach (var deletedStartNumber in excepts)
            {
                if (deletedStartNumber != 0)
                {
                    Application.Current.Dispatcher?.Invoke(() =>
                    {
                        var tempCompetitor = listCopy.FirstOrDefault(s => s.StartNumber == deletedStartNumber);
                        var index = listCopy.IndexOf(tempCompetitor);
                        var tempDrawEntry = reversedEntries.ElementAt(index);
                        // The slot goes back to a placeholder numbered by the removed start
                        // number. For example, removing start number 5 resets StartList[4] with
                        // Index 5.
                        StartList[deletedStartNumber - 1] = new CompetitorWrapper
                        {
                            Index = deletedStartNumber,
                            DrawGroupInfoString = tempCompetitor?.DrawGroup == DrawGroupDto.Old
                                ? GetDrawGroupString(tempDrawEntry)
                                : CalcDrawGroupString(deletedStartNumber),
                            ShowDrawGroupInfoString = CanShowDrawGroupInfoString(tempCompetitor),
                            WarmupGroup = CalcWarmupGroup(deletedStartNumber)
                        };
                    });
                }
            }

            // When no start number was added, FirstOrDefault gives 0, which makes
            // MarkCurrentDrawGroup pick the row after the highest undrawn index.
            Application.Current.Dispatcher?.Invoke(() => MarkCurrentDrawGroup(newStartNumbers.FirstOrDefault(), _drawStartList.Entries));
            Application.Current.Dispatcher?.Invoke(SetDrawFinished);
        }

        private void SetDrawFinished()
        {
            Application.Current.Dispatcher?.Invoke(() =>
            {
                // True once every row holds a start number. An empty grid therefore counts as
                // finished.
                DrawFinished = StartList.All(s => s.StartNumber > 0);
            });
        }

        #endregion
    }
}
