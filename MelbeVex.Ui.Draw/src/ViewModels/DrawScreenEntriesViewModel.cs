/*
 * Shows the active entries of the category picked in the competition tree as a paced grid. Entries
 * come from a competition hub and the background and logos from a settings hub. Becoming active,
 * or a change of selected category, calls Refresh. Refresh either starts FillList or cancels the
 * running fill and starts a new one once the cancelled task completes. FillList picks the hub call
 * from the parent event type and category type, then sizes the grid. It hands the active entries
 * to a sorting method that adds them one by one from a background task through the UI dispatcher.
 * The current task, its cancellation source and the selected category are shared between these
 * steps.
 */
using AutoMapper;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace MelbeVex.Ui.Draw.ViewModels
{
    /// <summary>
    /// Prism view model whose loading is driven by IActiveAware rather than by navigation
    /// callbacks.
    /// </summary>
    public class DrawScreenEntriesViewModel : ViewModelBase, Prism.IActiveAware, INavigationAware
    {
        private readonly IHubProxy _competitionHub;
        private readonly IHubProxy _settingsHub;
        /// <summary>
        /// Awaiter of the current fill task, kept so Refresh can attach a completion callback that
        /// restarts a cancelled fill.
        /// </summary>
        private TaskAwaiter _awaiter;
        private string _backgroundImagePath;
        /// <summary>
        /// Replaced by each FillList call; Refresh cancels it to stop a running fill, and every
        /// sorting loop checks its token before each add.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private int _columnCount;
        /// <summary>
        /// Task returned by the latest FillList call; null until the first refresh.
        /// </summary>
        private Task _currentTask;
        private bool _isActive;
        /// <summary>
        /// Chooses the ordering in the couple, individual and synchronized loops: open draw sorts
        /// by NocSort and name only, otherwise by draw group first.
        /// </summary>
        private bool _isOpenDraw;
        private string _logoOnePath;
        private string _logoTwoPath;
        private int _rowCount;
        /// <summary>
        /// Read directly by FillList, so the category used is whichever one is set when a fill
        /// starts.
        /// </summary>
        private CategoryDto _selectedCategory;
        private bool _showLogoOne;
        private bool _showLogoTwo;

        public string BackgroundImagePath
        {
            get => _backgroundImagePath;
            set
            {
                _backgroundImagePath = value;
                RaisePropertyChanged();
            }
        }

        public CategoryDto Category
        {
            get => _selectedCategory;
            set
            {
                _selectedCategory = value;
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

        /// <summary>
        /// Bound list of displayed entries; it is changed only through the dispatcher, apart from
        /// the Clear at the start of FillList.
        /// </summary>
        public ObservableCollection<EntryWrapper> Entries { get; set; }

        /// <summary>
        /// Setting true reloads settings and refreshes; setting false only stores the value, after
        /// which Refresh returns early.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;
                if (value)
                {
                    // LoadSettings is async void, so Refresh starts without waiting for the
                    // settings response.
                    LoadSettings();
                    Refresh();
                }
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

        public int RowCount
        {
            get => _rowCount;
            set
            {
                _rowCount = value;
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

        public event EventHandler IsActiveChanged;

        public DrawScreenEntriesViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _competitionHub = factory.GetCompetitionHub();
            _settingsHub = factory.GetSettingsHub();
            Entries = new ObservableCollection<EntryWrapper>();
            // Registers a lock object so WPF bindings can work with the collection across threads.
            BindingOperations.EnableCollectionSynchronization(Entries, new object());
            // Tree selections update the category and open-draw flag; a saved-settings event only
            // reloads settings and does not refill the list.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelection);
            eventAggregator.GetEvent<DrawSettingsSavedEvent>().Subscribe(x => { LoadSettings(); });
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view.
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

        /// <summary>
        /// Maps the DTO with the static AutoMapper Mapper and adds it on the UI thread; Invoke is
        /// synchronous, so the background loop waits for each add. If the dispatcher is null,
        /// nothing is added.
        /// </summary>
        private void AddCoupleEntry(CoupleEntryDto coupleEntryDto)
        {
            Application.Current.Dispatcher?.Invoke(() =>
            {
                var entrywrapper = Mapper.Map<EntryWrapper>(coupleEntryDto);
                Entries.Add(entrywrapper);
            });
        }

        /// <summary>
        /// Same as AddCoupleEntry, for a single person's entry.
        /// </summary>
        private void AddSingleEntry(PersonEntryDto personEntryDto)
        {
            Application.Current.Dispatcher?.Invoke(() =>
            {
                var entrywrapper = Mapper.Map<EntryWrapper>(personEntryDto);
                Entries.Add(entrywrapper);
            });
        }

        /// <summary>
        /// Same as AddCoupleEntry, for a synchronized skating team.
        /// </summary>
        private void AddSynchronizedTeamEntry(SynchronizedTeamEntryDto synchronizedTeamEntryDto)
        {
            Application.Current.Dispatcher?.Invoke(() =>
            {
                var entrywrapper = Mapper.Map<EntryWrapper>(synchronizedTeamEntryDto);
                Entries.Add(entrywrapper);
            });
        }

        /// <summary>
        /// Same as AddCoupleEntry, for a team competition entry.
        /// </summary>
        private void AddTeamEntry(TeamEntryDto teamEntryDto)
        {
            Application.Current.Dispatcher?.Invoke(() =>
            {
                var entrywrapper = Mapper.Map<EntryWrapper>(teamEntryDto);
                Entries.Add(entrywrapper);
            });
        }

        /// <summary>
        /// A null category leaves the list empty. For an Event parent, Men or Ladies fetch single
        /// entries, SynchronizedSkating fetches synchronized teams, and every other type fetches
        /// couples. Any other parent type fetches team entries. Every branch keeps only Active
        /// entries before sizing the grid.
        /// </summary>
        private async Task FillList()
        {
            // Clearing before the hub request removes the previous category's entries at once,
            // even while the new response is pending.
            Entries.Clear();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
            if (_selectedCategory != null)
            {
                if (_selectedCategory.ParentEventType == ParentEventType.Event)
                {
                    var request = new GetEntriesRequest { CategoryId = _selectedCategory.Id };

                    if (_selectedCategory.Type == CategoryTypeDto.Men || _selectedCategory.Type == CategoryTypeDto.Ladies)
                    {
                        var response = await _competitionHub.Invoke<GetEntriesSingleResponse>("GetEntriesSingle", request);
                        var validEntries = response.Entries.Where(e => e.Status == EntryStatusDto.Active).ToList();
                        // One extra cell is counted per distinct DrawGroup value, None included.
                        // For example, 20 active entries spread over 3 groups give 23, which
                        // SetColumnsAndRows turns into 2 columns of 14 rows.
                        var drawGroups = validEntries.Select(e => e.DrawGroup).Distinct().Count();
                        var totalCount = validEntries.Count + drawGroups;

                        SetColumnsAndRows(totalCount);

                        // The continuation disposes the token source after the fill. Because it is
                        // tied to the same token, a cancelled fill makes the awaited task, and so
                        // FillList's task, end as Canceled, which is the state Refresh's callback
                        // checks for.
                        await FillListIndividuals(validEntries, token).ContinueWith(task => { _cancellationTokenSource?.Dispose(); }, token);
                    }
                    else if (_selectedCategory.Type == CategoryTypeDto.SynchronizedSkating)
                    {
                        var response = await _competitionHub.Invoke<GetEntriesSynchronizedTeamResponse>("GetEntriesSynchronizedTeam", request);
                        var validEntries = response.Entries.Where(e => e.Status == EntryStatusDto.Active).ToList();
                        var drawGroups = validEntries.Select(e => e.DrawGroup).Distinct().Count();
                        var totalCount = validEntries.Count + drawGroups;

                        SetColumnsAndRows(totalCount);

                        await FillListSynchronizedTeams(validEntries, token).ContinueWith(task => { _cancellationTokenSource?.Dispose(); }, token);
                    }
                    else
                    {
                        var response = await _competitionHub.Invoke<GetEntriesCoupleResponse>("GetEntriesCouple", request);
                        var validEntries = response.Entries.Where(e => e.Status == EntryStatusDto.Active).ToList();
                        var drawGroups = validEntries.Select(e => e.DrawGroup).Distinct().Count();
                        var totalCount = validEntries.Count + drawGroups;

                        SetColumnsAndRows(totalCount);

                        await FillListCouples(validEntries, token).ContinueWith(task => { _cancellationTokenSource?.Dispose(); }, token);
                    }
                }
                else
                {
                    // The team branch asks by the parent team competition id instead of the
                    // category id.
                    var request = new GetEntriesTeamRequest { TeamCompetitionId = _selectedCategory.ParentEventId };
                    var response = await _competitionHub.Invoke<GetEntriesTeamResponse>("GetEntriesTeam", request);
                    var validEntries = response.Entries.Where(e => e.Status == EntryStatusDto.Active).ToList();
                    var drawGroups = validEntries.Select(e => e.DrawGroup).Distinct().Count();
                    var totalCount = validEntries.Count + drawGroups;

                    SetColumnsAndRows(totalCount);

                    await FillListTeams(validEntries, token);
                }
            }
        }

        /// <summary>
        /// Runs the adding loop on a background task started with the token, so a token cancelled
        /// before start cancels it without running. Drawn entries go first, sorted by DrawGroup,
        /// DrawGroupNumber, DrawSubGroup, WorldRank, NocSort and Name; the None group follows,
        /// sorted by WorldRank, NocSort and Name. The 50 ms sleep paces the reveal, so 30 entries
        /// take about 1.5 seconds.
        /// </summary>
        private async Task FillListCouples(System.Collections.Generic.IList<CoupleEntryDto> responseEntries, CancellationToken token)
        {
            await Task.Factory.StartNew(() =>
            {
                if (_isOpenDraw)
                {
                    foreach (var entry in responseEntries.OrderBy(e => e.NocSort).ThenBy(e => e.Name))
                    {
                        // Throwing with the task's own token makes the task end as Canceled rather
                        // than Faulted.
                        token.ThrowIfCancellationRequested();
                        AddCoupleEntry(entry);
                        Thread.Sleep(50);
                    }
                }
                else
                {
                    foreach (var entry in responseEntries.Where(p => p.DrawGroup != DrawGroupDto.None)
                        .OrderBy(e => e.DrawGroup)
                        .ThenBy(e => e.DrawGroupNumber)
                        .ThenBy(e => e.DrawSubGroup)
                        .ThenBy(e => e.WorldRank)
                        .ThenBy(e => e.NocSort)
                        .ThenBy(e => e.Name))
                    {
                        token.ThrowIfCancellationRequested();
                        AddCoupleEntry(entry);
                        Thread.Sleep(50);
                    }

                    // Entries with no draw group are appended after all drawn groups.
                    foreach (var entry in responseEntries.Where(p => p.DrawGroup == DrawGroupDto.None)
                        .OrderBy(e => e.WorldRank)
                        .ThenBy(e => e.NocSort)
                        .ThenBy(e => e.Name))
                    {
                        token.ThrowIfCancellationRequested();
                        AddCoupleEntry(entry);
                        Thread.Sleep(50);
                    }
                }
            }, token);
        }

        /// <summary>
        /// Same flow as FillListCouples, keyed on LastName instead of Name.
        /// </summary>
        private async Task FillListIndividuals(System.Collections.Generic.IList<PersonEntryDto> responseEntries, CancellationToken token)
        {
            await Task.Factory.StartNew(() =>
            {
                if (_isOpenDraw)
                {
                    foreach (var entry in responseEntries.OrderBy(e => e.NocSort).ThenBy(e => e.LastName).ThenBy(e => e.LastName))
                    {
                        token.ThrowIfCancellationRequested();
                        AddSingleEntry(entry);
                        Thread.Sleep(50);
                    }
                }
                else
                {
                    foreach (var entry in responseEntries.Where(p => p.DrawGroup != DrawGroupDto.None)
                        .OrderBy(e => e.DrawGroup)
                        .ThenBy(e => e.DrawGroupNumber)
                        .ThenBy(e => e.DrawSubGroup)
                        .ThenBy(e => e.WorldRank)
                        .ThenBy(e => e.NocSort)
                        .ThenBy(e => e.LastName))
                    {
                        token.ThrowIfCancellationRequested();
                        AddSingleEntry(entry);
                        Thread.Sleep(50);
                    }

                    foreach (var entry in responseEntries.Where(p => p.DrawGroup == DrawGroupDto.None)
                        .OrderBy(e => e.WorldRank)
                        .ThenBy(e => e.NocSort)
                        .ThenBy(e => e.LastName))
                    {
                        token.ThrowIfCancellationRequested();
                        AddSingleEntry(entry);
                        Thread.Sleep(50);
                    }
                }
            }, token);
        }

        /// <summary>
        /// Same flow and ordering as FillListCouples, for synchronized teams.
        /// </summary>
        private async Task FillListSynchronizedTeams(System.Collections.Generic.IList<SynchronizedTeamEntryDto> responseEntries, CancellationToken token)
        {
            await Task.Factory.StartNew(() =>
            {
                if (_isOpenDraw)
                {
                    foreach (var entry in responseEntries.OrderBy(e => e.NocSort).ThenBy(e => e.Name))
                    {
                        token.ThrowIfCancellationRequested();
                        AddSynchronizedTeamEntry(entry);
                        Thread.Sleep(50);
                    }
                }
                else
                {
                    foreach (var entry in responseEntries.Where(p => p.DrawGroup != DrawGroupDto.None)
                        .OrderBy(e => e.DrawGroup)
                        .ThenBy(e => e.DrawGroupNumber)
                        .ThenBy(e => e.DrawSubGroup)
                        .ThenBy(e => e.WorldRank)
                        .ThenBy(e => e.NocSort)
                        .ThenBy(e => e.Name))
                    {
                        token.ThrowIfCancellationRequested();
                        AddSynchronizedTeamEntry(entry);
                        Thread.Sleep(50);
                    }

                    foreach (var entry in responseEntries.Where(p => p.DrawGroup == DrawGroupDto.None)
                        .OrderBy(e => e.WorldRank)
                        .ThenBy(e => e.NocSort)
                        .ThenBy(e => e.Name))
                    {
                        token.ThrowIfCancellationRequested();
                        AddSynchronizedTeamEntry(entry);
                        Thread.Sleep(50);
                    }
                }
            }, token);
        }

        /// <summary>
        /// Ignores IsOpenDraw: team entries are always listed in draw-group order, with the None
        /// group after them.
        /// </summary>
        private async Task FillListTeams(System.Collections.Generic.IList<TeamEntryDto> responseEntries, CancellationToken token)
        {
            await Task.Factory.StartNew(() =>
            {
                foreach (var entry in responseEntries.Where(p => p.DrawGroup != DrawGroupDto.None)
                            .OrderBy(e => e.DrawGroup)
                            .ThenBy(e => e.DrawGroupNumber)
                            .ThenBy(e => e.DrawSubGroup)
                            .ThenBy(e => e.WorldRank)
                            .ThenBy(e => e.NocSort)
                            .ThenBy(e => e.Name))
                {
                    token.ThrowIfCancellationRequested();
                    AddTeamEntry(entry);
                    Thread.Sleep(50);
                }

                foreach (var entry in responseEntries.Where(p => p.DrawGroup == DrawGroupDto.None)
                    .OrderBy(e => e.WorldRank)
                    .ThenBy(e => e.NocSort)
                    .ThenBy(e => e.Name))
                {
                    token.ThrowIfCancellationRequested();
                    AddTeamEntry(entry);
                    Thread.Sleep(50);
                }
            }, token);
        }

        /// <summary>
        /// True when no fill has been started or the current one has reached a final state, meaning
        /// a new fill may start directly.
        /// </summary>
        private bool IsTaskEmptyOrFinished()
        {
            return _currentTask == null || _currentTask.IsCanceled || _currentTask.IsCompleted || _currentTask.IsFaulted;
        }

        /// <summary>
        /// Callers cannot await this; the five display properties are assigned when the settings
        /// response arrives.
        /// </summary>
        private async void LoadSettings()
        {
            var request = new DrawSettingsRequest();
            var response = await _settingsHub.Invoke<DrawSettingsResponse>("GetDrawSettings", request);
            BackgroundImagePath = response.DrawBackgroundPath;
            LogoOnePath = response.DrawLogoOnePath;
            LogoTwoPath = response.DrawLogoTwoPath;
            ShowLogoOne = response.ShowLogoOne;
            ShowLogoTwo = response.ShowLogoTwo;
        }

        /// <summary>
        /// The open-draw flag is updated only when a competition is supplied. A change of that flag
        /// alone does not refill the list.
        /// </summary>
        private void OnTreeSelection(SelectedCompetitionTreeItemChangedArgs args)
        {
            if (args.SelectedCompetition != null)
            {
                IsOpenDraw = args.SelectedCompetition.IsOpenDraw;
            }

            // Computed before the assignment, using object.Equals, so a selection that compares
            // equal to the current category causes no refill.
            var categoryChanged = !Equals(Category, args.SelectedCategory);

            Category = args.SelectedCategory;

            if (categoryChanged && IsActive)
            {
                Refresh();
            }
        }

        /// <summary>
        /// If a fill is running, it is only cancelled here; the completion callback then sees
        /// IsCanceled and starts FillList with the category already set. For example, while
        /// category A is loading, picking B cancels A, and A's task ending as Canceled starts B. If
        /// no fill is running, FillList starts directly and the callback returns without action.
        /// </summary>
        private void Refresh()
        {
            if (!IsActive)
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
            // The callback reads _currentTask when it runs, not when it is attached.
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
        /// Up to 28 cells use 2 columns of 14 rows. Above that, 3 columns are used, with at least
        /// 14 rows. For example, 29 cells give ceil(9.67) = 10 rows, raised to 14, and 50 cells
        /// give 17 rows. Zero cells still give 2 columns of 14 rows.
        /// </summary>
        private void SetColumnsAndRows(int totalCount)
        {
            ColumnCount = totalCount <= 28 ? 2 : 3;
            RowCount = ColumnCount == 2 ? 14 : Math.Max((int)Math.Ceiling(totalCount / 3.0), 14);
        }
    }
}
