/*
 * Manages which teams are entered in the selected team competition. On navigation it registers the
 * global Save and Cancel commands, subscribes to entry events and reads the competition from the
 * navigation parameters. It then loads the entries from the competition hub, and after that the
 * teams from the team hub, leaving out teams already entered. Assigning and unassigning move items
 * between Teams and Entries and set IsDirty, which gates both commands. Save sends every entry,
 * while Cancel reloads both lists. Selecting an entry fetches its team in the background and
 * publishes the result.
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
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Athletes.Teams;
using ServiceContracts.Events;
using ServiceContracts.Events.Entries;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using TeamDto = ServiceContracts.Athletes.Teams.TeamDto;

namespace MelbeVex.Ui.Competition.ViewModels.Entry
{

    public class EntryTeamViewModel : ViewModelBase, INavigationAware
    {
        /// <summary>
        /// Entries are read and saved through this hub; the team list and single-team lookups use
        /// _teamService.
        /// </summary>
        private readonly IHubProxy _competitionHub;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _teamService;
        /// <summary>
        /// Holds the awaiter of the current team load so that LoadTeams can attach its restart
        /// continuation to it.
        /// </summary>
        private TaskAwaiter _awaiter;
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// _currentTask and _cancellationTokenSource belong to the team load that is running, if
        /// any. LoadTeams uses them to decide whether to cancel that load or start a new one.
        /// </summary>
        private Task _currentTask;
        /// <summary>
        /// Each PrepareTeamWrapper call increments this counter, and a fetch result is applied only
        /// if no newer call has happened since.
        /// </summary>
        private int _teamWrapperRequest;
        private bool _isAddingTeams;
        private bool _isDirty;
        private CompetitionDto _selectedCompetition;
        private EntryListWrapper _selectedEntry;
        private EntryTeamWrapper _selectedEntryTeamWrapper;
        private TeamDto _selectedTeam;

        public ICommand CommandAssign { get; private set; }
        public ICommand CommandUnassign { get; private set; }
        public ObservableCollection<EntryListWrapper> Entries { get; }
        public IEntryListWrapperFactory EntryListWrapperFactory { get; set; }
        public IEntryTeamWrapperFactory EntryTeamWrapperFactory { get; set; }
        public IEntryGlobalActionsViewModel GlobalActions { get; set; }

        public bool IsAddingTeams
        {
            get { return _isAddingTeams; }
            set
            {
                _isAddingTeams = value;
                // Only setting the flag to true starts a load; setting it to false leaves Teams as
                // it is.
                if (_isAddingTeams) LoadTeams();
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

        public IAsyncCommand LoadEntriesCommand { get; set; }
        public INationProvider NationProvider { get; set; }
        public IPrismMessageBox PrismMessageBox { get; set; }
        public IRegionManager RegionManager { get; set; }
        public IAsyncCommand SaveEntriesCommand { get; set; }

        public EntryListWrapper SelectedEntry
        {
            get { return _selectedEntry; }
            set
            {
                _selectedEntry = value;
                // The team wrapper is refreshed on every set, and a null entry clears it at once.
                PrepareTeamWrapper(_selectedEntry?.EntryDto);
                RaisePropertyChanged();
            }
        }

        public EntryTeamWrapper SelectedEntryTeamWrapper
        {
            get { return _selectedEntryTeamWrapper; }
            set
            {
                _selectedEntryTeamWrapper = value;
                RaisePropertyChanged();
            }
        }

        public TeamDto SelectedTeam
        {
            get { return _selectedTeam; }
            set
            {
                _selectedTeam = value;
                RaisePropertyChanged();
            }
        }
        public ObservableCollection<TeamDto> Teams { get; }

        public EntryTeamViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            Teams = new ObservableCollection<TeamDto>();
            Entries = new ObservableCollection<EntryListWrapper>();
            _competitionHub = factory.GetCompetitionHub();
            _teamService = factory.GetTeamHub();
            _eventAggregator = eventAggregator;
            CreateCommands();
        }

        private void CreateCommands()
        {
            CommandAssign = new DelegateCommand(OnAssign);
            CommandUnassign = new DelegateCommand<EntryListWrapper>(OnUnassign);
            // Both commands can run only while IsDirty is true, and Cancel reloads everything from
            // the server.
            SaveEntriesCommand = new AsyncCommand(SaveEntries,
                () => IsDirty);
            LoadEntriesCommand = new AsyncCommand(ReloadAll,
                () => IsDirty);
        }


        private GetEntriesTeamRequest CreateGetEntriesTeamRequest()
        {
            // Needs _selectedCompetition, which OnNavigatedTo sets; if it is null this throws.
            return new GetEntriesTeamRequest
            {
                TeamCompetitionId = _selectedCompetition.Id
            };
        }

        private bool IsTaskEmptyOrFinished()
        {
            return _currentTask == null ||
                   _currentTask.IsCanceled ||
                   _currentTask.IsCompleted ||
                   _currentTask.IsFaulted;
        }

        private async Task LoadEntries()
        {
            // The old wrappers are disposed and deregistered before the list is cleared, so no
            // stale wrapper stays registered once it has been replaced.
            Entries.ForEach(e =>
            {
                EntryListWrapperFactory.Dispose(e);
                e.GlobalRegister(true);
            });
            var request = CreateGetEntriesTeamRequest();
            // The list is cleared before the await, so it stays empty while the request is in
            // flight.
            Entries.Clear();
            var response = await _competitionHub.Invoke<GetEntriesTeamResponse>("GetEntriesTeam", request);
            Entries.AddRange(response.Entries.Select(e => EntryListWrapperFactory.Create(e)).ToList());
            Entries.ForEach(e => { e.GlobalRegister(); });
        }


        private void LoadTeams()
        {
            // While a load is running, it is only cancelled here, and the continuation below
            // starts its replacement once it stops. The continuation is attached to whichever task
            // is current.
            if (!IsTaskEmptyOrFinished())
                _cancellationTokenSource?.Cancel();
            else
                _currentTask = LoadTeamsFromDatabase();
            _awaiter = _currentTask.GetAwaiter();
            _awaiter.OnCompleted(() =>
            {
                // A load that finished normally is not repeated. The continuation hands back the
                // load itself, so a cancelled load leaves this task cancelled once it has stopped.
                if (!_currentTask.IsCanceled) return;
                _currentTask = LoadTeamsFromDatabase();
            });
        }

        /// <summary>
        /// Pages through GetTeamList 10 teams at a time. For 23 teams, StartIndex goes 0, 10, 20,
        /// 30: three pages of 10, 10 and 3, then an empty page ends the loop after four requests.
        /// </summary>
        private Task LoadTeamsFromDatabase()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
            _currentTask =
                Task.Run(async () =>
                {
                    // Cancellation is checked only here and before each page request, so a
                    // cancelled load stops at the next page boundary.
                    token.ThrowIfCancellationRequested();
                    Application.Current?.Dispatcher?.Invoke(() => { Teams.Clear(); });
                    var request = new ListFilterRequest {Count = 10, StartIndex = 0};
                    GetTeamListResponse response;
                    do
                    {
                        token.ThrowIfCancellationRequested();
                        response = await _teamService.Invoke<GetTeamListResponse>("GetTeamList", request);
                        // Each page is filtered against Entries and added to Teams as it arrives,
                        // so the list fills in stages.
                        RemoveEntriesFromTeams(response);
                        request.StartIndex = request.StartIndex + request.Count;
                    } while (response.Teams.Count > 0);
                }, token).ContinueWith(task => { _cancellationTokenSource?.Dispose(); return task; }).Unwrap();

            return _currentTask;
        }

        private void OnAssign()
        {
            // Moves the selected team into Entries as a new wrapped team entry and takes it out of
            // Teams.
            if (SelectedTeam == null) return;
            var teamEntry = AutoMapper.Mapper.Map<TeamEntryDto>(SelectedTeam);
            Entries.Add(EntryListWrapperFactory.Create(teamEntry));
            Teams.Remove(SelectedTeam);
            SetDirty();
        }

        private async void OnCompetitorSaved(CompetitorSavedEventArgs args)
        {
            // The selected entry is found again by Id after the reload. If it is gone, the
            // selection becomes null, and the SelectedEntry setter then clears the team wrapper.
            var currentId = SelectedEntry?.Id;
            await LoadEntries();
            SelectedEntry = Entries.FirstOrDefault(e => e.Id.Equals(currentId));
        }

        private void OnEntryPropertyChanged(bool value)
        {
            // Any entry property change marks the view dirty; the event's bool value is not used.
            SetDirty();
        }

        /// <summary>
        /// The wrapper is deregistered and removed, and its team is placed before the first team
        /// whose name sorts ordinally after it. For Alpha and Delta, Charlie goes in at index 1. A
        /// team with an equal name goes after the existing ones, and a team that sorts last is
        /// appended.
        /// </summary>
        private void OnUnassign(EntryListWrapper entryWrapper)
        {
            var team = AutoMapper.Mapper.Map<TeamDto>(entryWrapper);
            entryWrapper.GlobalRegister(true);
            Entries.Remove(entryWrapper);
            var inserted = false;
            // A snapshot is iterated because Teams is changed inside the loop.
            foreach (var t in Teams.ToList())
            {
                if (string.Compare(t.Name, team.Name, StringComparison.Ordinal) <= 0) continue;
                var idx = Teams.IndexOf(t);
                Teams.Insert(idx, team);
                inserted = true;
                break;
            }

            if (!inserted) Teams.Add(team);
            SetDirty();
        }


        private void PrepareTeamWrapper(SaveEntryDto entry)
        {
            // The previous wrapper is deregistered first. The new one is fetched off the UI
            // thread; only the latest request sets and publishes its wrapper.
            var requestNumber = ++_teamWrapperRequest;
            SelectedEntryTeamWrapper?.GlobalRegister(true);
            if (entry != null)
            {
                var request = new GetTeamByIdRequest
                {
                    Team = Identifier.Clone(entry.Entry)
                };
                // The continuation runs on the synchronization context of the caller, so the
                // wrapper is set and published there.
                Task.Run(() => _teamService.Invoke<GetTeamByIdResponse>("GetTeamById", request)).ContinueWith(t =>
                {
                    if (requestNumber != _teamWrapperRequest) return;
                    // If the fetch fails, the wrapper already held (deregistered above) is
                    // registered again and published once more.
                    if (t.Status == TaskStatus.RanToCompletion)
                        SelectedEntryTeamWrapper = EntryTeamWrapperFactory.Create(t.Result.Team);
                    SelectedEntryTeamWrapper?.GlobalRegister();
                    _eventAggregator.GetEvent<CompetitorSetEvent>().Publish(SelectedEntryTeamWrapper);
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else SelectedEntryTeamWrapper = null;
        }


        private async Task ReloadAll()
        {
            // Clearing the dirty flag first disables Save and Cancel while the reload runs.
            Application.Current?.Dispatcher?.Invoke(() => { SetDirty(false); });
            // The team load runs in a continuation, so it follows the entry load even when that
            // load fails.
            await LoadEntries().ContinueWith(t => { LoadTeams(); },
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void RemoveEntriesFromTeams(GetTeamListResponse teamsResponse)
        {
            // This query is deferred. It is evaluated inside the dispatcher call, so Entries is
            // read on the UI thread when AddRange enumerates it.
            var teamWithoutEntries = teamsResponse.Teams.Where(item =>
                Entries != null && Entries.All(entry => entry.Id != item.Id));
            Application.Current?.Dispatcher?.Invoke(() => { Teams.AddRange(teamWithoutEntries); });
        }

        private async Task SaveEntries()
        {
            var request = new SaveEntriesTeamRequest
            {
                TeamCompetitionId = _selectedCompetition.Id,
                Entries = Entries.Select(AutoMapper.Mapper.Map<SaveEntryDto>)
                    .ToList()
            };
            var response = await _competitionHub.Invoke<Response>("SaveTeamEntries", request);
            // On errors a warning is shown and IsDirty stays true, so the user can save again or
            // cancel.
            if (response.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Warning,
                    response.ErrorMessage);
            }
            else
            {
                AutoMapper.Mapper.Map<TeamEntryDto>(SelectedEntryTeamWrapper);
                SetDirty(false);
            }
        }

        private void SetDirty(bool value = true)
        {
            IsDirty = value;
        }


        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view for each navigation instead of reusing
            // this one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Undoes what OnNavigatedTo registered and subscribed, and tells the sub-views to
            // deactivate.
            NavigationHelper.RemoveGlobalActions(RegionManager);
            GlobalActions.UnregisterAllCommands();
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            _eventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(OnCompetitorSaved);
            _eventAggregator.GetEvent<EntryPropertySetEvent>().Unsubscribe(OnEntryPropertyChanged);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            RegionManager.RequestNavigate("GlobalActionsRegion", "EntryGlobalActionsView");
            GlobalActions.Save.RegisterCommand(SaveEntriesCommand);
            GlobalActions.Cancel.RegisterCommand(LoadEntriesCommand);
            _eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(OnCompetitorSaved);
            _eventAggregator.GetEvent<EntryPropertySetEvent>().Subscribe(OnEntryPropertyChanged);
            // The competition is passed under the type name of
            // SelectedCompetitionTreeItemChangedArgs. If the parameter is missing or of another
            // type, the competition is null and the entry request fails.
            var args = navigationContext.Parameters[nameof(SelectedCompetitionTreeItemChangedArgs)] as
                SelectedCompetitionTreeItemChangedArgs;
            _selectedCompetition = args?.SelectedCompetition;
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);
            // Teams load only after entries, because RemoveEntriesFromTeams filters them against
            // Entries.
            await LoadEntries().ContinueWith(t => { LoadTeams(); },
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Called by the drag and drop manager. The team fetched by identifier is appended to the
        /// end of Teams without the name ordering used by OnUnassign, and IsDirty is not changed.
        /// </summary>
        public async Task MoveUnassignedEntryToTeams(Identifier team)
        {
            var request = new GetTeamByIdRequest {Team = team};
            var response = await _teamService.Invoke<GetTeamByIdResponse>("GetTeamById", request);
            Teams.Add(response.Team);
        }
    }

}
