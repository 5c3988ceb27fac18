/*
 * Edits the couple entries of one category. On navigation it subscribes to events, registers its
 * save and cancel commands with the global actions, reads the category from the navigation
 * parameters and loads the entries from the competition hub. While IsAddingPeopleToCouple is set,
 * couples are paged in from the couple hub on a background task, leaving out any couple whose Id
 * matches an entry. Assigning and unassigning move couples between Couples and Entries locally and
 * mark the view dirty, and SaveEntries sends every entry in one request. Selecting an entry
 * fetches its couple and publishes it through CompetitorSetEvent; OnNavigatedFrom undoes what
 * OnNavigatedTo registered.
 */
using AutoMapper;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace MelbeVex.Ui.Competition.ViewModels.Entry
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

    public class EntryCoupleViewModel : ViewModelBase, INavigationAware
    {
        private readonly IHubProxy _competitionHub;
        private readonly IHubProxy _coupleService;
        private readonly IEventAggregator _eventAggregator;
        private readonly GlobalActionEntryEvent _globalAction;
        /// <summary>
        /// Awaiter of the current couple load, used to start a new load once a cancelled one has
        /// ended.
        /// </summary>
        private TaskAwaiter _awaiter;
        /// <summary>
        /// Token source of the couple load in flight; each LoadCouplesFromDatabase call replaces
        /// it, and it is disposed when that load ends.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Counter bumped on every selection change so that only the fetch for the latest selection
        /// may set the couple wrapper.
        /// </summary>
        private int _coupleWrapperRequest;
        /// <summary>
        /// Couple load shared by LoadCouples, its completion callback and LoadCouplesFromDatabase.
        /// </summary>
        private Task _currentTask;
        private bool _isAddingPeopleToCouple;
        private bool _isDirty;
        private bool _isDrawGroupNumberVisible;
        private CategoryDto _selectedCategory;
        private CoupleDto _selectedCouple;
        private EntryListWrapper _selectedEntry;
        private EntryCoupleWrapper _selectedEntryCoupleWrapper;

        public ICommand CommandAssign { get; private set; }

        public ICommand CommandUnassign { get; private set; }

        public ObservableCollection<CoupleDto> Couples { get; }

        public ObservableCollection<EntryListWrapper> Entries { get; }

        public IEntryCoupleWrapperFactory EntryCoupleWrapperFactory { get; set; }

        public IEntryListWrapperFactory EntryListWrapperFactory { get; set; }

        public IEntryGlobalActionsViewModel GlobalActions { get; set; }

        /// <summary>
        /// Setting true runs LoadCouples, which restarts any load in flight; setting false leaves
        /// Couples as it is.
        /// </summary>
        public bool IsAddingPeopleToCouple
        {
            get => _isAddingPeopleToCouple;
            set
            {
                _isAddingPeopleToCouple = value;

                if (_isAddingPeopleToCouple)
                    LoadCouples();

                RaisePropertyChanged();
            }
        }

        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                _isDirty = value;
                RaisePropertyChanged();
            }
        }

        public bool IsDrawGroupNumberVisible
        {
            get => _isDrawGroupNumberVisible;
            set
            {
                _isDrawGroupNumberVisible = value;
                RaisePropertyChanged();
            }
        }

        public IAsyncCommand LoadEntriesCommand { get; set; }

        public INationProvider NationProvider { get; set; }

        public IPrismMessageBox PrismMessageBox { get; set; }

        public IRegionManager RegionManager { get; set; }

        public IAsyncCommand SaveEntriesCommand { get; set; }

        public CoupleDto SelectedCouple
        {
            get => _selectedCouple;
            set
            {
                _selectedCouple = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Setting this starts a fetch of the entry's couple; null clears
        /// SelectedEntryCoupleWrapper without publishing anything.
        /// </summary>
        public EntryListWrapper SelectedEntry
        {
            get => _selectedEntry;
            set
            {
                _selectedEntry = value;

                PrepareCoupleWrapper(_selectedEntry?.EntryDto);
                RaisePropertyChanged();
            }
        }

        public EntryCoupleWrapper SelectedEntryCoupleWrapper
        {
            get => _selectedEntryCoupleWrapper;
            set
            {
                _selectedEntryCoupleWrapper = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// RegionManager, GlobalActions, the wrapper factories and the message box are not set here
        /// and must be assigned before navigation, since OnNavigatedTo and LoadEntries use them.
        /// </summary>
        public EntryCoupleViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            Couples = new ObservableCollection<CoupleDto>();
            Entries = new ObservableCollection<EntryListWrapper>();

            _eventAggregator = eventAggregator;
            _competitionHub = factory.GetCompetitionHub();
            _coupleService = factory.GetCoupleHub();
            _globalAction = eventAggregator.GetEvent<GlobalActionEntryEvent>();

            CreateCommands();
        }

        /// <summary>
        /// Returning false means this instance is never reused for a later navigation request.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => false;

        /// <summary>
        /// Mirrors OnNavigatedTo step for step, so handlers do not stay subscribed after leaving
        /// the view.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _globalAction.Unsubscribe(HandleGlobalActionSwitch);
            GlobalActions.UnregisterAllCommands();
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            _eventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(OnCompetitorSaved);
            _eventAggregator.GetEvent<EntryPropertySetEvent>().Unsubscribe(OnEntryPropertyChanged);
        }

        /// <summary>
        /// Requires the parameter to carry a category, because CreateGetEntriesRequest reads its
        /// Id; being async void, a failed load is not reported to the navigation caller.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            RegionManager.RequestNavigate("GlobalActionsRegion", "EntryGlobalActionsView");
            _globalAction.Subscribe(HandleGlobalActionSwitch);
            GlobalActions.Save.RegisterCommand(SaveEntriesCommand);
            GlobalActions.Cancel.RegisterCommand(LoadEntriesCommand);
            _eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(OnCompetitorSaved);
            _eventAggregator.GetEvent<EntryPropertySetEvent>().Subscribe(OnEntryPropertyChanged);

            var args = navigationContext.Parameters["SelectedCompetitionTreeItemChangedArgs"] as SelectedCompetitionTreeItemChangedArgs;
            _selectedCategory = args?.SelectedCategory;

            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);
            // The continuation runs whether LoadEntries succeeded or failed, and is scheduled on
            // the UI context so LoadCouples starts from that thread.
            await LoadEntries().ContinueWith(t =>
            {
                if (IsAddingPeopleToCouple)
                    LoadCouples();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// The server computes the draw groups; reloading afterwards brings in the new numbers and
        /// updates the column visibility.
        /// </summary>
        private async void CalcDrawGroup()
        {
            var request = new GetEntriesRequest {CategoryId = _selectedCategory.Id};
            await _competitionHub.Invoke("CalcDrawGroups", request);
            await LoadEntries();
        }

        /// <summary>
        /// Couples with differing genders, or with a missing partner, can always be assigned;
        /// same-gender couples only when the category's AllowMixedGender is true, and never when no
        /// category is set.
        /// </summary>
        private bool CanAssignCouple(CoupleDto couple)
        {
            if (couple == null)
                return false;

            if (!IsSingleGenderCouple(couple))
                return true;

            return _selectedCategory?.AllowMixedGender == true;
        }

        private async void ClearDrawGroup()
        {
            var request = new GetEntriesRequest {CategoryId = _selectedCategory.Id};
            await _competitionHub.Invoke("ClearDrawGroups", request);
            await LoadEntries();
        }

        /// <summary>
        /// Save and cancel are enabled only while IsDirty; cancel reloads entries and couples
        /// through ReloadAll.
        /// </summary>
        private void CreateCommands()
        {
            CommandAssign = new DelegateCommand(OnAssign);
            CommandUnassign = new DelegateCommand<EntryListWrapper>(OnUnassign);
            SaveEntriesCommand = new AsyncCommand(SaveEntries, () => IsDirty);
            LoadEntriesCommand = new AsyncCommand(ReloadAll, () => IsDirty);
        }

        private GetEntriesRequest CreateGetEntriesRequest() => new GetEntriesRequest
        {
            CategoryId = _selectedCategory.Id
        };

        /// <summary>
        /// Any switch value other than the two draw group actions throws.
        /// </summary>
        private void HandleGlobalActionSwitch(GlobalActionEntryEventSwitch globalActionEntryEventSwitch)
        {
            switch (globalActionEntryEventSwitch)
            {
                case GlobalActionEntryEventSwitch.CalcDrawGroup:
                    CalcDrawGroup();
                    break;
                case GlobalActionEntryEventSwitch.ClearDrawGroup:
                    ClearDrawGroup();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(globalActionEntryEventSwitch), globalActionEntryEventSwitch, null);
            }
        }

        /// <summary>
        /// A couple lacking either partner counts as not single-gender.
        /// </summary>
        private static bool IsSingleGenderCouple(CoupleDto couple)
        {
            if (couple?.Lady == null || couple.Man == null)
                return false;

            return couple.Lady.Gender == couple.Man.Gender;
        }

        /// <summary>
        /// True when no load has started or the last one ended in any state.
        /// </summary>
        private bool IsTaskEmptyOrFinished()
        {
            return _currentTask == null || _currentTask.IsCanceled || _currentTask.IsCompleted || _currentTask.IsFaulted;
        }

        /// <summary>
        /// If a load is running, its token is cancelled and a completion callback starts a new load
        /// when it ends cancelled; otherwise a new load starts at once. Cancellation only takes
        /// effect at the token checks between requests, not during a hub call.
        /// </summary>
        private void LoadCouples()
        {
            if (!IsTaskEmptyOrFinished())
                _cancellationTokenSource?.Cancel();
            else
                _currentTask = LoadCouplesFromDatabase();

            _awaiter = _currentTask.GetAwaiter();
            // The callback checks _currentTask rather than the awaited task, so when several
            // callbacks wait on one cancelled load, the first starts a new load and the rest see
            // it running and return.
            _awaiter.OnCompleted(() =>
            {
                if (!_currentTask.IsCanceled) return;

                _currentTask = LoadCouplesFromDatabase();
            });
        }

        /// <summary>
        /// Requests pages of 50 starting at index 0 until a page comes back empty. For example, 120
        /// couples take requests at 0, 50, 100 and 150, and the last, empty page ends the loop.
        /// Unwrap makes the returned task end as the load did, including Canceled, after the token
        /// source has been disposed.
        /// </summary>
        private Task LoadCouplesFromDatabase()
        {
            var cancellationTokenSource = new CancellationTokenSource();
            _cancellationTokenSource = cancellationTokenSource;
            var token = cancellationTokenSource.Token;

            _currentTask = Task.Run(async () =>
            {
                token.ThrowIfCancellationRequested();

                // Dispatcher.Invoke blocks until the clear is done, so it cannot run after the
                // first page has been added.
                Application.Current?.Dispatcher?.Invoke(() => Couples.Clear());

                var request = new GetCouplesRequest
                {
                    Options = new ListOptionDto
                    {
                        Count = 50,
                        StartIndex = 0
                    }
                };

                GetCouplesResponse response;
                do
                {
                    token.ThrowIfCancellationRequested();

                    response = await _coupleService.Invoke<GetCouplesResponse>("GetCouples", request);
                    token.ThrowIfCancellationRequested();
                    // Each page is appended as soon as it arrives, so Couples fills in gradually.
                    RemoveEntriesFromCouples(response);

                    request.Options.StartIndex += request.Options.Count;
                }
                while (response.Couples.Count > 0);

            }, token).ContinueWith(task => { cancellationTokenSource.Dispose(); return task; }).Unwrap();

            return _currentTask;
        }

        /// <summary>
        /// Wrappers leaving the list get GlobalRegister(true) and new ones GlobalRegister(false),
        /// the same pairing used for the couple wrapper when the selection changes.
        /// </summary>
        private async Task LoadEntries()
        {
            Entries.ForEach(e =>
            {
                EntryListWrapperFactory.Dispose(e);
                e.GlobalRegister(true);
            });

            var request = CreateGetEntriesRequest();

            Entries.Clear();

            // Replacing Entries with the server's list drops any assignments or unassignments not
            // yet saved.
            var entryResponse = await _competitionHub.Invoke<GetEntriesCoupleResponse>("GetEntriesCouple", request);
            Entries.AddRange(entryResponse.Entries.Select(e => EntryListWrapperFactory.Create(e)).ToList());

            Entries.ForEach(e => e.GlobalRegister(false));
            SetDrawGroupNumberVisible();
        }

        /// <summary>
        /// Maps the selected couple to a new entry and removes it from Couples; same-gender couples
        /// that the category rejects only raise a warning.
        /// </summary>
        private void OnAssign()
        {
            if (SelectedCouple == null)
                return;

            if (!CanAssignCouple(SelectedCouple))
            {
                PrismMessageBox.ShowUserNotification(Properties.Warning,
                    Properties.SingleGenderCoupleNotAllowed);
                return;
            }

            CoupleEntryDto entryDto = Mapper.Map<CoupleEntryDto>(SelectedCouple);
            Entries.Add(EntryListWrapperFactory.Create(entryDto));
            Couples.Remove(SelectedCouple);

            SetDirty(true);
        }

        /// <summary>
        /// Keeps the selection by Id across the reload; if nothing was selected or that Id is gone,
        /// SelectedEntry becomes null.
        /// </summary>
        private async void OnCompetitorSaved(CompetitorSavedEventArgs args)
        {
            int? currentId = SelectedEntry?.Id;
            await LoadEntries();
            SelectedEntry = Entries.FirstOrDefault(e => e.Id.Equals(currentId));

            if (IsAddingPeopleToCouple)
                LoadCouples();
        }

        /// <summary>
        /// The bool argument is ignored; every property change marks the view dirty.
        /// </summary>
        private void OnEntryPropertyChanged(bool value)
        {
            SetDrawGroupNumberVisible();
            SetDirty(true);
        }

        /// <summary>
        /// Puts the couple back before the first couple whose SortName is ordinally greater, so an
        /// ordered list stays ordered. With "A" and "C" listed, "B" goes in at index 1, a tie goes
        /// after the existing equal name, and a name greater than all is appended. Ordinal order
        /// puts "Z" before "a".
        /// </summary>
        private void OnUnassign(EntryListWrapper entryWrapper)
        {
            var couple = Mapper.Map<CoupleDto>(entryWrapper);

            entryWrapper.GlobalRegister(true);

            Entries.Remove(entryWrapper);

            var done = false;
            foreach (CoupleDto dto in Couples.ToList())
            {
                if (string.Compare(dto.SortName, couple.SortName, StringComparison.Ordinal) <= 0)
                    continue;

                int index = Couples.IndexOf(dto);
                Couples.Insert(index, couple);
                done = true;
                break;
            }

            if (!done)
                Couples.Add(couple);

            SetDirty(true);
        }

        /// <summary>
        /// The old wrapper is released at once, before the new one arrives.
        /// </summary>
        private void PrepareCoupleWrapper(SaveEntryDto entry)
        {
            var requestNumber = ++_coupleWrapperRequest;
            SelectedEntryCoupleWrapper?.GlobalRegister(true);

            if (entry != null)
            {
                var request = new GetCoupleByIdRequest {Couple = Identifier.Clone(entry.Entry)};

                // The fetch runs in the background; the continuation of the latest request publishes
                // on the UI context, even if the fetch failed, with whatever wrapper is then set.
                Task.Run(() => _coupleService.Invoke<GetCoupleByIdResponse>("GetCoupleById", request))
                    .ContinueWith(t =>
                    {
                        // A later selection has bumped the counter. If entry 1 (request 1) is
                        // followed by entry 2 (request 2) before the first fetch returns, the
                        // first continuation sees 1 != 2 and does nothing.
                        if (requestNumber != _coupleWrapperRequest)
                            return;

                        if (t.Status == TaskStatus.RanToCompletion)
                            SelectedEntryCoupleWrapper = EntryCoupleWrapperFactory.Create(t.Result.Couple);

                        SelectedEntryCoupleWrapper?.GlobalRegister(false);
                        var competitorSetEvent = _eventAggregator.GetEvent<CompetitorSetEvent>();
                        // The category type is set on the shared event object just before
                        // publishing, so subscribers can read it as they handle the wrapper.
                        competitorSetEvent.CategoryTypeDto = _selectedCategory?.Type;
                        competitorSetEvent.Publish(SelectedEntryCoupleWrapper);
                    }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
                SelectedEntryCoupleWrapper = null;
        }

        /// <summary>
        /// Clears the dirty flag first, then reloads entries and, on the UI context, the couples,
        /// whether or not couples are being added.
        /// </summary>
        private async Task ReloadAll()
        {
            Application.Current?.Dispatcher?.Invoke(() => SetDirty(false));

            await LoadEntries().ContinueWith(t =>
            {
                LoadCouples();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Called from the background load; the filter is lazy, so it is evaluated against Entries
        /// on the UI thread when AddRange enumerates it inside Dispatcher.Invoke.
        /// </summary>
        private void RemoveEntriesFromCouples(GetCouplesResponse peopleResponse)
        {
            var peopleWithoutEntries = peopleResponse.Couples.Where(item =>
                Entries != null && Entries.All(entry => entry.Id != item.Id));

            Application.Current?.Dispatcher?.Invoke(() => Couples.AddRange(peopleWithoutEntries));
        }

        /// <summary>
        /// Sends every entry, not only the changed ones; when the server reports errors a warning
        /// shows and the view stays dirty.
        /// </summary>
        private async Task SaveEntries()
        {
            var request = new SaveEntriesRequest
            {
                CategoryId = _selectedCategory.Id,
                Entries = Entries.Select(Mapper.Map<SaveEntryDto>).ToList()
            };

            Response response = await _competitionHub.Invoke<Response>("SaveCoupleEntries", request);

            if (response.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Properties.Warning, response.ErrorMessage);
                return;
            }

            Mapper.Map<CoupleEntryDto>(SelectedEntryCoupleWrapper);
            SetDirty(false);
        }

        private void SetDirty(bool value) => IsDirty = value;

        /// <summary>
        /// The draw group column shows once any entry is in the draw group, has a group number
        /// above zero or a non-zero subgroup.
        /// </summary>
        private void SetDrawGroupNumberVisible()
        {
            IsDrawGroupNumberVisible = Entries.Any(wrapper =>
                wrapper.DrawGroup == DrawGroupDto.DrawGroup ||
                wrapper.DrawGroupNumber > 0 ||
                wrapper.DrawSubGroup != 0);
        }
    }
}
