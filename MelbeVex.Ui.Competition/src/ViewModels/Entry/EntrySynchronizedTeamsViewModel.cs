/*
 * Manages the entries of synchronized teams for one category and the pool of teams that can still
 * be entered. OnNavigatedTo reads the category from the navigation parameters, subscribes to
 * events and registers the Save and Cancel global commands. It then loads the entries through the
 * competition hub and, when adding mode is on, pages the available teams from the synchronized
 * team hub in the background. Assign and unassign move teams between the two collections and mark
 * the view dirty, and nothing reaches the server until SaveEntries runs. OnNavigatedFrom undoes
 * the subscriptions and registrations made in OnNavigatedTo.
 */
using DevExpress.Mvvm.Native;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.SynchronizedTeams;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prism.Regions;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Properties;

namespace MelbeVex.Ui.Competition.ViewModels.Entry
{
	public class EntrySynchronizedTeamsViewModel : ViewModelBase, INavigationAware
	{
		private readonly IHubProxy _competitionHub;
		private readonly IEventAggregator _eventAggregator;
		private readonly GlobalActionEntryEvent _globalActionEvent;
		private readonly IHubProxy _synchronizedTeamsService;

		/// <summary>
		/// The awaiter, token source and current task are shared by LoadSynchronizedTeams and
		/// LoadSynchronizedTeamsFromDatabase so that a new load request can cancel a running one
		/// and restart it.
		/// </summary>
		private TaskAwaiter _awaiter;
		private CancellationTokenSource _cancellationTokenSource;
		private Task _currentTask;

		private bool _isAddingSynchronizedTeams;
		private bool _isDirty;
		private bool _isDrawGroupNumberVisible;
		private CategoryDto _selectedCategory;
		private EntryListWrapper _selectedEntry;
		private EntrySynchronizedTeamWrapper _selectedEntryWrapper;
		private SynchronizedTeamDto _selectedSynchronizedTeam;
		/// <summary>
		/// Counts detail requests made by PrepareSynchronizedTeamWrapper so that a response
		/// arriving after a newer selection can be recognised and dropped.
		/// </summary>
		private int _entryWrapperRequest;

		public EntrySynchronizedTeamsViewModel(
			IServiceFactory factory,
			IEventAggregator eventAggregator)
		{
			SynchronizedTeams = new ObservableCollection<SynchronizedTeamDto>();
			Entries = new ObservableCollection<EntryListWrapper>();

			_eventAggregator = eventAggregator;
			_competitionHub = factory.GetCompetitionHub();
			_synchronizedTeamsService = factory.GetSynchronizedTeamHub();
			_globalActionEvent = eventAggregator.GetEvent<GlobalActionEntryEvent>();

			CreateCommands();
		}

		public IClubProvider ClubProvider { get; set; }
		public ICommand CommandAssign { get; private set; }
		public ICommand CommandUnassign { get; private set; }
		public ObservableCollection<SynchronizedTeamDto> SynchronizedTeams { get; }
		public ObservableCollection<EntryListWrapper> Entries { get; }
		public IEntryListWrapperFactory EntryListWrapperFactory { get; set; }
		public IEntrySynchronizedTeamWrapperFactory EntryWrapperFactory { get; set; }
		public EntryListWrapper SelectedEntry
		{
			get => _selectedEntry;
			set
			{
				_selectedEntry = value;
				// Each selection change starts an asynchronous fetch of the team's details; a null
				// selection clears SelectedEntryWrapper at once.
				PrepareSynchronizedTeamWrapper(_selectedEntry?.EntryDto);
				RaisePropertyChanged();
			}
		}
		public EntrySynchronizedTeamWrapper SelectedEntryWrapper
		{
			get => _selectedEntryWrapper;
			set
			{
				_selectedEntryWrapper = value;
				RaisePropertyChanged();
			}
		}
		public IEntryGlobalActionsViewModel GlobalActions { get; set; }
		public bool IsAddingSynchronizedTeams
		{
			get => _isAddingSynchronizedTeams;
			set
			{
				_isAddingSynchronizedTeams = value;
				// Only switching adding mode on triggers a load; switching it off leaves
				// SynchronizedTeams as it is.
				if (_isAddingSynchronizedTeams)
				{
					LoadSynchronizedTeams();
				}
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
		public SynchronizedTeamDto SelectedSynchronizedTeam
		{
			get => _selectedSynchronizedTeam;
			set
			{
				_selectedSynchronizedTeam = value;
				RaisePropertyChanged();
			}
		}
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			// Returning false makes Prism create a new view for each navigation instead of reusing
			// this instance.
			return false;
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
			// Must mirror the subscriptions and registrations in OnNavigatedTo, or handlers stay
			// attached after the view is left.
			_globalActionEvent.Unsubscribe(HandleGlobalActionSwitch);
			GlobalActions.UnregisterAllCommands();

			_eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
			_eventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(OnCompetitorSaved);
			_eventAggregator.GetEvent<EntryPropertySetEvent>().Unsubscribe(OnEntryPropertyChanged);
		}

		public async void OnNavigatedTo(NavigationContext navigationContext)
		{
			ClubProvider.LoadClubs();
			RegionManager.RequestNavigate("GlobalActionsRegion", "EntryGlobalActionsView");

			GlobalActions.Save.RegisterCommand(SaveEntriesCommand);
			GlobalActions.Cancel.RegisterCommand(LoadEntriesCommand);
			_globalActionEvent.Subscribe(HandleGlobalActionSwitch);
			_eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(OnCompetitorSaved);
			_eventAggregator.GetEvent<EntryPropertySetEvent>().Subscribe(OnEntryPropertyChanged);

			var eventArgs = navigationContext.Parameters["SelectedCompetitionTreeItemChangedArgs"] as SelectedCompetitionTreeItemChangedArgs;
			_selectedCategory = eventArgs?.SelectedCategory;
			_eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);

			// The continuation runs on the UI context once LoadEntries has ended, so the team pool
			// is filtered against the freshly loaded entries.
			await LoadEntries().ContinueWith(t =>
			{
				if (IsAddingSynchronizedTeams)
				{
					LoadSynchronizedTeams();
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// Requires _selectedCategory to be set, because its Id is read without a null check; the
		/// server computes the groups and the entries are then reloaded to show them.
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
			CommandAssign = new DelegateCommand(OnAssign);
			CommandUnassign = new DelegateCommand<EntryListWrapper>(OnUnassign);
			// Both commands can execute only while IsDirty is true, so Save and Cancel are
			// disabled until something has changed.
			SaveEntriesCommand = new AsyncCommand(SaveEntries, () => IsDirty);
			LoadEntriesCommand = new AsyncCommand(ReloadAll, () => IsDirty);
		}

		private GetEntriesRequest CreateGetEntriesRequest()
		{
			return new GetEntriesRequest
			{
				CategoryId = _selectedCategory.Id
			};
		}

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
					// Any switch value other than the two draw group actions throws.
					throw new ArgumentOutOfRangeException(nameof(globalActionEntryEventSwitch), globalActionEntryEventSwitch, null);
			}
		}

		private bool IsTaskEmptyOrFinished()
		{
			// Counts a task as finished in any end state, whether completed, canceled or faulted.
			return _currentTask == null || _currentTask.IsCanceled || _currentTask.IsCompleted || _currentTask.IsFaulted;
		}

		private async Task LoadEntries()
		{
			// Old wrappers are disposed and called with GlobalRegister(true) before the list is
			// cleared, while new wrappers get GlobalRegister(false) after they are added.
			Entries.ForEach(e =>
			{
				EntryListWrapperFactory.Dispose(e);
				e.GlobalRegister(true);
			});

			Entries.Clear();
			var request = CreateGetEntriesRequest();
			var response = await _competitionHub.Invoke<GetEntriesSynchronizedTeamResponse>("GetEntriesSynchronizedTeam", request);
			Entries.AddRange(response.Entries.Select(e => EntryListWrapperFactory.Create(e)).ToList());

			Entries.ForEach(e =>
			{
				e.GlobalRegister(false);
			});

			SetDrawGroupNumberVisible();
		}

		private void LoadSynchronizedTeams()
		{
			// If a load is running, it is only canceled here; the completion callback below sees
			// the canceled state and starts a fresh load.
			if (!IsTaskEmptyOrFinished())
			{
				_cancellationTokenSource?.Cancel();
			}
			else
			{
				_currentTask = LoadSynchronizedTeamsFromDatabase();
			}


			_awaiter = _currentTask.GetAwaiter();
			// Once the task ends, a new load starts only if it was canceled, so a normal or
			// faulted end starts nothing further.
			_awaiter.OnCompleted(() =>
			{
				if (!_currentTask.IsCanceled)
				{
					return;
				}

				_currentTask = LoadSynchronizedTeamsFromDatabase();
			});
		}

		private Task LoadSynchronizedTeamsFromDatabase()
		{
			// A new token source is created for every load, and the field always points to the
			// newest one, which the next LoadSynchronizedTeams call cancels.
			_cancellationTokenSource = new CancellationTokenSource();
			CancellationToken token = _cancellationTokenSource.Token;
			_currentTask = Task.Run(async () =>
				{
					token.ThrowIfCancellationRequested();
					// The loop runs on a pool thread, so every change to the bound collection goes
					// through the dispatcher.
					Application.Current.Dispatcher.Invoke(() => SynchronizedTeams.Clear());
					var request = new GetSynchronizedTeamsRequest
					{
						Options = new ListOptionDto
						{
							StartIndex = 0,
							Count = 50
						}
					};

					GetSynchronizedTeamsResponse response;
					// Pages of 50 are requested until a page comes back empty; with 120 teams, the
					// requests start at 0, 50, 100 and 150, and the last one returns nothing and
					// ends the loop. Cancellation is checked only before each request.
					do
					{
						token.ThrowIfCancellationRequested();
						response = await _synchronizedTeamsService.Invoke<GetSynchronizedTeamsResponse>("GetSynchronizedTeams", request);
						RemoveEntriesFromSynchronizedTeams(response);
						request.Options.StartIndex += request.Options.Count;
					} while (response.SynchronizedTeams.Count > 0);
				}, token)
				.ContinueWith(task => { _cancellationTokenSource?.Dispose(); return task; }).Unwrap();
			
			return _currentTask;
		}

		private void OnAssign()
		{
			if (SelectedSynchronizedTeam == null)
			{
				return;
			}

			// Builds the new entry from the selected team; the team leaves the pool and appears in
			// Entries only locally until SaveEntries sends the list.
			var entry = new SynchronizedTeamEntryDto
			{
				NocCode = SelectedSynchronizedTeam.NocCode,
				DisplayName = SelectedSynchronizedTeam.DisplayName,
				Entry = SelectedSynchronizedTeam
			};

			Entries.Add(EntryListWrapperFactory.Create(entry));
			SynchronizedTeams.Remove(SelectedSynchronizedTeam);
			SetDirty(true);
		}

		private async void OnCompetitorSaved(CompetitorSavedEventArgs args)
		{
			var currentId = SelectedEntry?.Id;
			await LoadEntries();
			// Restores the selection by Id after the reload; if the entry no longer exists, the
			// selection becomes null.
			SelectedEntry = Entries.FirstOrDefault(e => e.Id.Equals(currentId));
		}

		private void OnEntryPropertyChanged(bool value)
		{
			SetDrawGroupNumberVisible();
			SetDirty(true);
		}

		private void OnUnassign(EntryListWrapper entryWrapper)
		{
			// Maps the wrapper back to a team for the pool before the wrapper is removed from
			// Entries.
			var team = Mapper.Map<SynchronizedTeamDto>(entryWrapper);
			entryWrapper.GlobalRegister(true);
			Entries.Remove(entryWrapper);
			SetDirty(true);
							
			// insert ohne neu sortieren
			var inserted = false;
			// Inserts the team before the first one whose SortName is ordinally greater, keeping
			// the pool ordered without a re-sort; with A, C, E in the pool, D lands at index 2,
			// and a name greater than all of them is appended.
			foreach (var currentTeam in SynchronizedTeams.ToList())
			{
				if (team != null && string.Compare(currentTeam.SortName, team.SortName, StringComparison.Ordinal) > 0)
				{
					var i = SynchronizedTeams.IndexOf(currentTeam);
					SynchronizedTeams.Insert(i, team);
					inserted = true;
					break;
				}
			}

			if (!inserted)
			{
				SynchronizedTeams.Add(team);
			}
		}

		private void PrepareSynchronizedTeamWrapper(SaveEntryDto entry)
		{
			SelectedEntryWrapper?.GlobalRegister(true);
			// Captures this call's number; with selections X (1) then Y (2), a late response for X
			// sees 1 ≠ 2 and is ignored.
			var requestId = ++_entryWrapperRequest;
			
			if (entry != null)
			{
				var request = new GetSynchronizedTeamByIdRequest{ Identifier = entry.Entry };
				Task.Run(async () =>
					{
						var response = await _synchronizedTeamsService.Invoke<GetSynchronizedTeamByIdResponse>("GetSynchronizedTeamById", request);
						return EntryWrapperFactory.Create(response.SynchronizedTeam);
					})
					.ContinueWith(t =>
					{
						if (requestId != _entryWrapperRequest)
						{
							return;
						}
						// If the fetch failed, the previous SelectedEntryWrapper stays and is
						// still published with the category type.
						if (t.Status == TaskStatus.RanToCompletion)
						{
							SelectedEntryWrapper = t.Result;
						}
						SelectedEntryWrapper?.GlobalRegister(false);
						var competitorSetEvent = _eventAggregator.GetEvent<CompetitorSetEvent>();
						competitorSetEvent.CategoryTypeDto = _selectedCategory?.Type;
						competitorSetEvent.Publish(SelectedEntryWrapper);
					}, TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				SelectedEntryWrapper = null;
			}
		} 

		private async Task ReloadAll()
		{
			// Clears the dirty flag on the UI thread first, then reloads the entries and the team
			// pool whether or not adding mode is on.
			Application.Current.Dispatcher.Invoke(() =>
			{
				SetDirty(false);
			});
			
			await LoadEntries().ContinueWith(t =>
			{
				LoadSynchronizedTeams();
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void RemoveEntriesFromSynchronizedTeams(GetSynchronizedTeamsResponse response)
		{
			// A team is kept only if every entry has an EntryDto and none has the team's Id, so a
			// single entry without an EntryDto keeps the whole page out of the pool.
			var synchronizedTeamsWithoutEntries = response.SynchronizedTeams
				.Where(item => Entries != null && Entries.All(entry => entry.EntryDto != null && entry.Id != item.Id));

			Application.Current.Dispatcher.Invoke(() => SynchronizedTeams.AddRange(synchronizedTeamsWithoutEntries));
		}

		private async Task SaveEntries()
		{
			// Sends every current entry, so the server receives the complete list for the category
			// rather than only the changes.
			var request = new SaveEntriesRequest()
			{
				CategoryId = _selectedCategory.Id,
				Entries = Entries.Select(Mapper.Map<SaveEntryDto>).ToList()
			};
			var response =  await _competitionHub.Invoke<Response>("SaveSynchronizedTeamEntries", request);

			// On error, a warning shows the server message and the dirty flag stays set, so Save
			// remains available.
			if (response.HasErrors)
			{
				PrismMessageBox.ShowUserNotification(MelbeVex.Ui.Infrastructure.Properties.Properties.Warning, response.ErrorMessage);
			}
			else
			{
				Mapper.Map<SynchronizedTeamEntryDto>(SelectedEntryWrapper);
				SetDirty(false);
			}
		}

		private void SetDirty(bool value)
		{
			IsDirty = value;
		}

		private void SetDrawGroupNumberVisible()
		{
			// The column is shown as soon as any entry is in the draw group, has a draw group number above
			// 0, or a non-default sub group.
			IsDrawGroupNumberVisible = Entries.Any(wrapper => wrapper.DrawGroup == DrawGroupDto.DrawGroup || wrapper.DrawGroupNumber > 0 || wrapper.DrawSubGroup != PartDto.None);
		}
	}
}
