/*
 * Backs the entry screen for one category. It loads the category's entries from the competition
 * hub and lets the user move people between a paged list of available people and the entry list.
 * It saves or reloads the entries through commands registered on the shared global Save and Cancel
 * actions. OnNavigatedTo registers those commands and subscribes to aggregator events, and
 * OnNavigatedFrom undoes both, so each visit relies on the pair being called together. Assigning
 * and unassigning only change the local lists and set IsDirty, and SaveEntries sends the list.
 * Selecting an entry fetches the full person in the background and publishes it on
 * CompetitorSetEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition.ViewModels.Entry
{
    public class EntryPeopleViewModel : DevExpress.Mvvm.ViewModelBase, INavigationAware
    {
        public MelbeVex.Ui.Infrastructure.IClubProvider ClubProvider { get; set; }
        
        public IEntryListWrapperFactory EntryListWrapperFactory { get; set; }
        public IEntryWrapperFactory EntryWrapperFactory { get; set; }

        public IEntryGlobalActionsViewModel GlobalActions { get; set; }

        /// <summary>
        /// Setting true starts a people load before notifying the view. Setting false leaves People
        /// as it is.
        /// </summary>
        public bool IsAddingPeople
        {
            get { return _isAddingPeople; }
            set
            {
                _isAddingPeople = value;
                if (_isAddingPeople)
                {
                    LoadPeople();
                }
                RaisePropertyChanged();
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                RaisePropertyChanged();
            }
        }

        public bool IsDrawGroupNumberVisible
        {
            get { return _isDrawGroupNumberVisible; }
            set { _isDrawGroupNumberVisible = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Read once in the constructor from the UsFederation permission.
        /// </summary>
        public bool IsLanrotroFeature { get; set; }

        public ICommand CommandAssign { get; private set; }
        public ICommand CommandUnassign { get; private set; }

        public DevExpress.Mvvm.Native.IAsyncCommand LoadEntriesCommand { get; set; }

        public INationProvider NationProvider { get; set; }

        public ObservableCollection<PersonDto> People { get; }

        public ObservableCollection<EntryListWrapper> Entries { get; }

        public MelbeVex.Ui.Infrastructure.BasicComponents.IPrismMessageBox PrismMessageBox { get; set; }

        public IRegionManager RegionManager { get; set; }

        public DevExpress.Mvvm.Native.IAsyncCommand SaveEntriesCommand { get; set; }

        /// <summary>
        /// The wrapper for the chosen entry arrives later: PreparePersonWrapper fetches it
        /// asynchronously, so SelectedEntryWrapper lags behind this property.
        /// </summary>
        public EntryListWrapper SelectedEntry
        {
            get { return _selectedEntry; }
            set
            {
                _selectedEntry = value;
                PreparePersonWrapper(_selectedEntry?.EntryDto);
                RaisePropertyChanged();
            }
        }

        public EntryWrapper SelectedEntryWrapper
        {
            get { return _selectedEntryWrapper; }
            set
            {
                _selectedEntryWrapper = value;
                RaisePropertyChanged();
            }
        }

        public PersonDto SelectedPerson
        {
            get { return _selectedPerson; }
            set
            {
                _selectedPerson = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// False until OnNavigatedTo reads a competition whose AdditionalLanguage is something
        /// other than English.
        /// </summary>
        public bool ShowAdditionalLanguage => _additionalLanguage != AdditionalLanguage.English;

        public bool ShowDobAndGenderColumn
        {
            get { return _showDobAndGenderColumn; }
            set
            {
                _showDobAndGenderColumn = value;
                RaisePropertyChanged();
            }
        }

        public EntryPeopleViewModel(IServiceFactory factory, IEventAggregator eventAggregator, IPermissionProvider permissionProvider)
        {
            People = new ObservableCollection<PersonDto>();
            IsLanrotroFeature = permissionProvider.Permissions[PermissionForFeatureDto.UsFederation];
            Entries = new ObservableCollection<EntryListWrapper>();
            _additionalLanguage = AdditionalLanguage.English;

            _eventAggregator = eventAggregator;
            _competitionHub = factory.GetCompetitionHub();
            _personService = factory.GetPeopleHub();
            _globalActionEvent = eventAggregator.GetEvent<GlobalActionEntryEvent>();

            CreateCommands();
        }

        /// <summary>
        /// Returning false tells the Prism region manager not to reuse this instance for a later
        /// navigation request.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        /// <summary>
        /// Undoes what OnNavigatedTo set up: the event subscriptions and the commands registered on
        /// the global actions. It also publishes false on SubViewsActivateEvent.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _globalActionEvent.Unsubscribe(HandleGlobalActionSwitch);
            GlobalActions.UnregisterAllCommands();
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            _eventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(OnCompetitorSaved);
            _eventAggregator.GetEvent<EntryPropertySetEvent>().Unsubscribe(OnEntryPropertyChanged);
        }

        /// <summary>
        /// async void, so exceptions from the entry load are not returned to the navigation caller.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            ClubProvider.LoadClubs();
            
            RegionManager.RequestNavigate("GlobalActionsRegion", "EntryGlobalActionsView");

            // Registered directly rather than through RegisterCommands; OnNavigatedFrom clears
            // them with UnregisterAllCommands.
            GlobalActions.Save.RegisterCommand(SaveEntriesCommand);
            GlobalActions.Cancel.RegisterCommand(LoadEntriesCommand);

            _globalActionEvent.Subscribe(HandleGlobalActionSwitch);
            _eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(OnCompetitorSaved);
            _eventAggregator.GetEvent<EntryPropertySetEvent>().Subscribe(OnEntryPropertyChanged);

            // If the parameter is missing or of another type, eventArgs and the category stay
            // null, yet LoadEntries below still reads _selectedCategory.Id.
            var eventArgs = navigationContext.Parameters["SelectedCompetitionTreeItemChangedArgs"] as SelectedCompetitionTreeItemChangedArgs;
            _selectedCategory = eventArgs?.SelectedCategory;
            var selectedCompetition = eventArgs?.SelectedCompetition;
            if (selectedCompetition != null)
            {
                ShowDobAndGenderColumn = !selectedCompetition.IsTeamCompetition;
                _additionalLanguage = selectedCompetition.AdditionalLanguage;
                RaisePropertyChanged(nameof(ShowAdditionalLanguage));
            }
            else
            {
                ShowDobAndGenderColumn = true;
            }

            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);

            // The continuation runs on the UI synchronization context so LoadPeople starts from
            // the UI thread. It has no continuation options, so it runs even when LoadEntries
            // faults.
            await LoadEntries().ContinueWith(t =>
            {
                if (IsAddingPeople)
                {
                    LoadPeople();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Asks the server to compute draw groups for the category, then reloads entries so the new
        /// group values and column visibility show.
        /// </summary>
        private async void CalcDrawGroup()
        {
            var request = new GetEntriesRequest
            {
                CategoryId = _selectedCategory.Id,
            };

            await _competitionHub.Invoke("CalcDrawGroups", request);

            await LoadEntries();
        }

        private async void ClearDrawGroup()
        {
            var request = new GetEntriesRequest
            {
                CategoryId = _selectedCategory.Id,
            };

            await _competitionHub.Invoke("ClearDrawGroups", request);

            await LoadEntries();
        }

        private void CreateCommands()
        {
            CommandAssign = new DevExpress.Mvvm.DelegateCommand(OnAssign);
            CommandUnassign = new DevExpress.Mvvm.DelegateCommand<EntryListWrapper>(OnUnassign);

            // Both commands can execute only while IsDirty is true. Cancel is bound to ReloadAll,
            // which drops local changes by reloading from the server.
            SaveEntriesCommand = new DevExpress.Mvvm.AsyncCommand(SaveEntries, () => IsDirty, null);
            LoadEntriesCommand = new DevExpress.Mvvm.AsyncCommand(ReloadAll, () => IsDirty, null);
        }

        private GetEntriesRequest CreateGetEntriesRequest()
        {
            return new GetEntriesRequest
            {
                CategoryId = _selectedCategory.Id,
            };
        }

        /// <summary>
        /// Builds the people filter from the category type. For example, a Men category with
        /// AllowMixedGender false or null asks for men only, while true ignores gender. Pairs and
        /// ice dance always ignore gender. The five other listed types send no filter, and any
        /// other type throws ArgumentOutOfRangeException.
        /// </summary>
        private GetPeopleRequest CreateGetPeopleRequest()
        {
            var filter = new SavePersonFilter();
            var peopleRequest = new GetPeopleRequest();

            switch (_selectedCategory.Type)
            {
                case CategoryTypeDto.Men:
                    filter.Gender = _selectedCategory.AllowMixedGender == true ? PersonGenderFilter.Ignore : PersonGenderFilter.Man;
                    peopleRequest.Filter = filter;
                    return peopleRequest;
                case CategoryTypeDto.Ladies:
                    filter.Gender = _selectedCategory.AllowMixedGender == true ? PersonGenderFilter.Ignore :PersonGenderFilter.Lady;
                    peopleRequest.Filter = filter;
                    return peopleRequest;
                case CategoryTypeDto.Pairs:
                case CategoryTypeDto.IceDance:
                    filter.Gender = PersonGenderFilter.Ignore;
                    peopleRequest.Filter = filter;
                    return peopleRequest;
                case CategoryTypeDto.SynchronizedSkating:
                case CategoryTypeDto.SoloIceDance:
                case CategoryTypeDto.UsSingles:
                case CategoryTypeDto.UsCouples:
                case CategoryTypeDto.UsTeams:
                    return peopleRequest;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Reached from the draw group buttons through GlobalActionEntryEvent while this view is
        /// subscribed.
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
                    throw new ArgumentOutOfRangeException(nameof (globalActionEntryEventSwitch), globalActionEntryEventSwitch, null);
            }
        }

        /// <summary>
        /// True when no people load has started or the last one has ended in any state.
        /// </summary>
        private bool IsTaskEmptyOrFinished()
        {
            return _currentTask == null || _currentTask.IsCanceled || _currentTask.IsCompleted ||
                   _currentTask.IsFaulted;
        }

        /// <summary>
        /// Old wrappers are disposed and given GlobalRegister(true) before the list is cleared, and
        /// the new ones get GlobalRegister(false) only after all are added.
        /// </summary>
        private async Task LoadEntries()
        {
            Entries.ForEach(e =>
            {
                EntryListWrapperFactory.Dispose(e);
                e.GlobalRegister(true);
            });
            Entries.Clear();

            var getEntriesRequest = CreateGetEntriesRequest();
            var entriesResponse =
                await _competitionHub.Invoke<GetEntriesSingleResponse>("GetEntriesSingle", getEntriesRequest);

            Entries.AddRange(entriesResponse.Entries.Select(e => EntryListWrapperFactory.Create(e)).ToList());
            Entries.ForEach(e => e.GlobalRegister(false));

            SetDrawGroupNumberVisible();
        }

        /// <summary>
        /// If a load is running, this only cancels it. The continuation below then sees a canceled
        /// task and starts a fresh load, so the last request wins. Otherwise a load starts at once.
        /// The continuation reads _currentTask when it runs, not when it was attached, so a task
        /// replaced in the meantime is the one checked.
        /// </summary>
        private void LoadPeople()
        {
            if (!IsTaskEmptyOrFinished())
            {
                _cancellationTokenSource?.Cancel();
            }
            else
            {
                _currentTask = LoadPeopleFromDatabase();
            }

            _awaiter = _currentTask.GetAwaiter();
            _awaiter.OnCompleted(() =>
            {
                if (!_currentTask.IsCanceled)
                {
                    return;
                }

                _currentTask = LoadPeopleFromDatabase();
            });
        }

        /// <summary>
        /// Runs on the thread pool and touches People only through the dispatcher. The outer
        /// ContinueWith disposes the token source and returns the inner task, and Unwrap gives a
        /// task that ends in the same state, so a cancellation still shows as IsCanceled to
        /// LoadPeople.
        /// </summary>
        private Task LoadPeopleFromDatabase()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
            _currentTask = Task.Run(async () =>
            {
                token.ThrowIfCancellationRequested();

                Application.Current?.Dispatcher?.Invoke(() => { People.Clear(); });

                var peopleRequest = CreateGetPeopleRequest();
                // Pages of 50: requests start at 0, 50, 100 and so on until a page comes back
                // empty.
                peopleRequest.Options = new ListOptionDto { StartIndex = 0, Count = 50 };
                do
                {
                    // Checked before each page, so a cancellation takes effect between pages, not
                    // mid-request.
                    token.ThrowIfCancellationRequested();

                    var peopleResponse = await _personService.Invoke<GetPeopleResponse>("GetPeople", peopleRequest);
                    RemoveEntriesFromPeople(peopleResponse);
                    peopleRequest.Options.StartIndex += peopleRequest.Options.Count;
                    // The stop test uses the raw response, so a page whose people are all already
                    // entered still counts as non-empty and paging goes on.
                    if (peopleResponse.People.Count <= 0)
                    {
                        break;
                    }
                } while (true);

            }, token).ContinueWith(task => { _cancellationTokenSource?.Dispose(); return task; }).Unwrap();

            return _currentTask;
        }

        /// <summary>
        /// Copies the person's fields into a new PersonEntryDto that also keeps the PersonDto
        /// itself in Entry. It then moves the person from People to Entries; nothing is sent until
        /// Save.
        /// </summary>
        private void OnAssign()
        {
            if (SelectedPerson == null)
            {
                return;
            }

            var entry = new PersonEntryDto
            {
                NocCode = SelectedPerson.NocCode,
                BirthDate = SelectedPerson.BirthDate,
                FirstName = SelectedPerson.FirstName,
                DisplayName = SelectedPerson.DisplayName,
                Gender = SelectedPerson.Gender,
                LastName = SelectedPerson.LastName,
                Entry = SelectedPerson
            };

            Entries.Add(EntryListWrapperFactory.Create(entry));
            People.Remove(SelectedPerson);

            SetDirty(true);
        }

        /// <summary>
        /// Remembers the selected entry's Id, reloads, then reselects the entry with that Id.
        /// Reselecting runs PreparePersonWrapper again with fresh data.
        /// </summary>
        private async void OnCompetitorSaved(CompetitorSavedEventArgs args)
        {
            var currentId = SelectedEntry?.Id;
            await LoadEntries();
            SelectedEntry = Entries.FirstOrDefault(e => e.Id.Equals(currentId));
        }

        /// <summary>
        /// The event's bool value is not read; any property change refreshes column visibility and
        /// marks the list dirty.
        /// </summary>
        private void OnEntryPropertyChanged(bool value)
        {
            SetDrawGroupNumberVisible();
            SetDirty(true);
        }

        /// <summary>
        /// Deregisters the wrapper before removing it, mirroring LoadEntries, and maps it back to a
        /// PersonDto for the available list.
        /// </summary>
        private void OnUnassign(EntryListWrapper entryWrapper)
        {
            var person = Mapper.Map<PersonDto>(entryWrapper);

            entryWrapper.GlobalRegister(true);

            Entries.Remove(entryWrapper);

            var inserted = false;
            // Add to People by sort order
            foreach (var p in People.ToList())
            {
                // Inserts before the first person whose SortName is ordinally greater, which keeps
                // an ascending list ascending. For example, B goes between A and C at index 1.
                // Ordinal order puts uppercase before lowercase, so "Zed" sorts before "adam". The
                // loop runs over a copy of People because the list changes inside it.
                if (string.Compare(p.SortName, person.SortName, StringComparison.Ordinal) > 0)
                {
                    var idx = People.IndexOf(p);
                    People.Insert(idx, person);
                    inserted = true;
                    break;
                }
            }

            if (!inserted)
            {
                // or Add at end of list
                People.Add(person);
            }

            SetDirty(true);
        }

        /// <summary>
        /// Deregisters the previous wrapper, then fetches the person in the background and
        /// publishes it on the UI thread. Fast repeated selections can finish out of order, so
        /// only the latest request sets and publishes its wrapper.
        /// </summary>
        private void PreparePersonWrapper(SaveEntryDto entry)
        {
            var requestNumber = ++_personWrapperRequest;
            SelectedEntryWrapper?.GlobalRegister(true);
            if (entry != null)
            {
                // The request carries a clone of the entry's identifier as PersonId.
                var request = new GetPersonRequest { PersonId = Identifier.Clone(entry.Entry) };
                Task.Run(() => _personService.Invoke<GetPersonResponse>("GetPerson", request)).ContinueWith(task =>
                {
                    if (requestNumber != _personWrapperRequest)
                        return;

                    // If the fetch did not complete, the earlier wrapper is kept, registered again
                    // and published.
                    if (task.Status == TaskStatus.RanToCompletion)
                        SelectedEntryWrapper = EntryWrapperFactory.Create(task.Result.Person, _additionalLanguage);

                    SelectedEntryWrapper?.GlobalRegister(false);
                    var competitorSetEvent = _eventAggregator.GetEvent<CompetitorSetEvent>();
                    // The category type is set on the event object before publishing so that
                    // subscribers can read it alongside the wrapper.
                    competitorSetEvent.CategoryTypeDto = _selectedCategory?.Type;
                    competitorSetEvent.Publish(SelectedEntryWrapper);
                }, TaskScheduler.FromCurrentSynchronizationContext());

                return;
            }

            // Clearing the selection publishes nothing on CompetitorSetEvent.
            SelectedEntryWrapper = null;
        }

        /// <summary>
        /// The dirty flag is cleared synchronously on the UI thread before reloading. People are
        /// reloaded whether or not IsAddingPeople is set.
        /// </summary>
        private async Task ReloadAll()
        {
            Application.Current?.Dispatcher?.Invoke(() => { SetDirty(false); });
            await LoadEntries().ContinueWith(t => { LoadPeople(); }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void RemoveEntriesFromPeople(GetPeopleResponse peopleResponse)
        {
            // A person is kept only when every entry has an EntryDto and a different Id. With no
            // entries every person is kept, but a single entry without an EntryDto drops the whole
            // page. The query is deferred, so it reads Entries when AddRange enumerates it on the
            // UI thread.
            var peopleWithoutEntries = peopleResponse.People
                .Where(
                    item =>
                            Entries != null &&
                            Entries.All(
                                entry =>
                                    entry.EntryDto != null &&
                                    entry.Id != item.Id));

            Application.Current?.Dispatcher?.Invoke(() => People.AddRange(peopleWithoutEntries));
        }

        private async Task SaveEntries()
        {
            // Sends the whole entry list for the category, each wrapper mapped to a SaveEntryDto.
            var request = new SaveEntriesRequest
            {
                CategoryId = _selectedCategory.Id,
                Entries = Entries.Select(Mapper.Map<SaveEntryDto>).ToList()
            };

            var response = await _competitionHub.Invoke<Response>("SaveEntries", request);

            // On errors the server message is shown and IsDirty stays set, so Save remains
            // available.
            if (response.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Warning, response.ErrorMessage);
            }
            else
            {
                Mapper.Map<PersonEntryDto>(SelectedEntryWrapper);
                SetDirty(false);
            }
        }

        private void SetDirty(bool value)
        {
            IsDirty = value;
        }

        /// <summary>
        /// Draw group columns show once any entry is in the draw group, has a group number above
        /// zero or has a subgroup.
        /// </summary>
        private void SetDrawGroupNumberVisible()
        {
            IsDrawGroupNumberVisible = Entries.Any(
                wrapper =>
                    wrapper.DrawGroup == DrawGroupDto.DrawGroup || wrapper.DrawGroupNumber > 0 ||
                    wrapper.DrawSubGroup != PartDto.None);
        }

        private AdditionalLanguage _additionalLanguage;
        /// <summary>
        /// Awaiter of the most recent people load, used to attach the restart continuation in
        /// LoadPeople.
        /// </summary>
        private TaskAwaiter _awaiter;
        /// <summary>
        /// Incremented on every selection. A background fetch applies its result only if this
        /// counter still equals the number it captured.
        /// </summary>
        private int _personWrapperRequest;
        /// <summary>
        /// Token source for the running people load. It is replaced on each start and disposed when
        /// that load ends.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private Task _currentTask;
        private bool _isAddingPeople;
        private bool _isDirty;
        private bool _isDrawGroupNumberVisible;
        /// <summary>
        /// Set in OnNavigatedTo; every entry, people and draw group request reads its Id or Type.
        /// </summary>
        private CategoryDto _selectedCategory;
        private readonly IHubProxy _competitionHub;
        private readonly IEventAggregator _eventAggregator;
        private readonly GlobalActionEntryEvent _globalActionEvent;
        private readonly IHubProxy _personService;
        private EntryListWrapper _selectedEntry;
        private EntryWrapper _selectedEntryWrapper;
        private PersonDto _selectedPerson;
        private bool _showDobAndGenderColumn;
    }
}
