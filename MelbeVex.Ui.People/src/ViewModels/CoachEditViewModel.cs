/*
 * Edits the coach names assigned to one competitor, held as two free-text comma-separated strings:
 * a general list and a TV list. Both are loaded from and saved to the coaches hub. While the
 * sub-views are active, the view model follows competitor selection and competitor save events. On
 * each selection it moves its save and cancel commands onto the new competitor and then reloads or
 * clears the strings. Any edit marks it dirty, which enables save and cancel; loading, clearing
 * and saving reset the flag.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using AutoMapper;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Athletes.Coaches;
using ServiceContracts.Events;
using ServiceContracts.Permissions;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.ViewModels
{
    public class CoachEditViewModel : BindableBase, ICompetitorViewModel
    {
        /// <summary>
        /// Only the activation event is subscribed here, so competitor events are handled only
        /// while the sub-views are active. Save and cancel can execute only while IsDirty is true.
        /// </summary>
        public CoachEditViewModel(IServiceFactory factory, IPeopleCache cache, IEventAggregator eventAggregator,
            IPermissionProvider permissionProvider)
        {
            PeopleCache = cache;
            _coachesHub = factory.GetCoachesHub();
            _competitionOnlyHub = factory.GetCompetitionOnlyHub();
            _eventAggregator = eventAggregator;
            _permissionProvider = permissionProvider;
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Subscribe(OnActivation);
            // The coach picker reads from a view over the cache's people list, sorted by
            // DisplayName ascending; the sort applies to the view, not to the cache's list.
            CoachesView = new ListCollectionView(PeopleCache.People);
            CoachesView.SortDescriptions.Add(new SortDescription("DisplayName", ListSortDirection.Ascending));
            CommandAddCoach = new DelegateCommand(OnAddCoach);
            _save = new AsyncCommand(Save, () => IsDirty);
            _cancel = new AsyncCommand(Cancel, () => IsDirty);
        }

        /// <summary>
        /// Every set marks the view dirty, whether from the UI, from OnAddCoach or from a load, so
        /// code that loads or clears must reset the flag afterwards.
        /// </summary>
        public string AssignedCoaches
        {
            get { return _assignedCoaches; }
            set
            {
                _assignedCoaches = value;
                RaisePropertyChanged();
                SetDirty();
            }
        }

        public string AssignedCoachesTv
        {
            get { return _assignedCoachesTv; }
            set
            {
                _assignedCoachesTv = value;
                RaisePropertyChanged();
                SetDirty();
            }
        }

        public ListCollectionView CoachesView { get; }

        public DelegateCommand CommandAddCoach { get; set; }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                RaisePropertyChanged();
            }
        }

        public IPeopleCache PeopleCache { get; set; }

        public string SelectedCoachToAdd { get; set; }

        public bool ShowCoachesTv
        {
            get { return _showCoachesTv; }
            set
            {
                _showCoachesTv = value;
                RaisePropertyChanged();
            }
        }

        public void Clear()
        {
            AssignedCoaches = string.Empty;
            AssignedCoachesTv = string.Empty;
            // The two setters above marked the view dirty, so the flag is reset last.
            SetDirty(false);
        }

        /// <summary>
        /// The old competitor's save and cancel registrations are removed before the new
        /// competitor's are added, so the commands stay bound to one competitor at a time. A
        /// competitor with an Id above zero has its coaches loaded; null, or an Id of zero or
        /// below, clears the fields.
        /// </summary>
        public async void SetCompetitor(ICompetitor competitor)
        {
            _competitor?.UnregisterCommands(_save, _cancel);

            _competitor = competitor;

            _competitor?.RegisterCommands(_save, _cancel);

            if (competitor != null && competitor.CompetitorIdentifier.Id > 0)
            {
                await LoadCompetitorCoaches();
            }
            else
            {
                Clear();
            }
        }

        /// <summary>
        /// Discards edits by reloading the stored strings from the hub, which also clears the dirty
        /// flag.
        /// </summary>
        private async Task Cancel()
        {
            await LoadCompetitorCoaches();
        }

        private async Task GetCurrentEvent()
        {
            var competitionSettings =
                await _competitionOnlyHub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings",
                    new Request());

            // The first setting flagged IsCurrent is used; with none, currentSelection is null.
            var currentSelection = competitionSettings.Settings.FirstOrDefault(dto => dto.IsCurrent);

            // The TV list is shown for a world event or when the user has the Television
            // permission. If no setting is current, only the permission decides.
            if (currentSelection?.CompetitionType == CompetitionType.WorldChampionships ||
                _permissionProvider.Permissions[PermissionForFeatureDto.Television])
            {
                ShowCoachesTv = true;
            }
            else
            {
                ShowCoachesTv = false;
            }
        }

        private async Task LoadCompetitorCoaches()
        {
            if (_competitor == null)
            {
                return;
            }

            // The competitor is captured before the await. If SetCompetitor switches competitors
            // while the request runs, the check after the await drops the stale response instead
            // of writing it over the new competitor's fields.
            var competitor = _competitor;

            var request = new GetCoachesRequest
            {
                CompetitorType = _competitor.Type,
                IdentifierOfCompetitor = _competitor.CompetitorIdentifier
            };

            var response = await _coachesHub.Invoke<GetCoachesResponse>("GetCoaches", request);
            if (competitor != _competitor)
            {
                return;
            }

            AssignedCoaches = response.CoachesString;
            AssignedCoachesTv = response.CoachesStringTv;

            // The two assignments above marked the view dirty; it is reset because the values now
            // match the server.
            SetDirty(false);
        }

        /// <summary>
        /// GetCurrentEvent is awaited first, so ShowCoachesTv is updated before the fields are
        /// cleared and the events are hooked. The rest runs on the UI thread through the
        /// dispatcher. On deactivation the events are unhooked, and SetCompetitor(null) unregisters
        /// the commands and clears the fields.
        /// </summary>
        private async void OnActivation(bool isActive)
        {
            if (isActive)
            {
                await GetCurrentEvent();
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                Clear();

                if (isActive)
                {
                    _eventAggregator.GetEvent<CompetitorSetEvent>().Subscribe(SetCompetitor);
                    _eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(SetCompetitorId);
                }
                else
                {
                    _eventAggregator.GetEvent<CompetitorSetEvent>().Unsubscribe(SetCompetitor);
                    _eventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(SetCompetitorId);
                    SetCompetitor(null);
                }
            });
        }

        /// <summary>
        /// Appends the picked name to both strings with a comma separator; an empty string takes
        /// the name alone. Example: AssignedCoaches "A" with "B" picked gives "A, B", while an
        /// empty AssignedCoachesTv becomes "B". Nothing happens when no name is selected.
        /// </summary>
        private void OnAddCoach()
        {
            if (SelectedCoachToAdd == null)
            {
                return;
            }

            AssignedCoaches = string.IsNullOrEmpty(AssignedCoaches)
                ? SelectedCoachToAdd
                : string.Join(", ", AssignedCoaches, SelectedCoachToAdd);
            AssignedCoachesTv = string.IsNullOrEmpty(AssignedCoachesTv)
                ? SelectedCoachToAdd
                : string.Join(", ", AssignedCoachesTv, SelectedCoachToAdd);
        }

        /// <summary>
        /// Sends both strings keyed by the current competitor's type and identifier, then clears
        /// the dirty flag once the hub call completes.
        /// </summary>
        private async Task Save()
        {
            var request = new SaveCoachesRequest
            {
                CompetitorType = _competitor.Type,
                IdentifierOfCompetitor = _competitor.CompetitorIdentifier,
                CoachesString = AssignedCoaches,
                CoachesStringTv = AssignedCoachesTv
            };

            await _coachesHub.Invoke("SaveCoaches", request);

            SetDirty(false);
        }

        /// <summary>
        /// After the competitor record itself is saved, its new Id is written into the shared
        /// identifier and any pending coach edits are saved against it. CanExecute is true only
        /// while dirty, so a clean view sends nothing.
        /// </summary>
        private void SetCompetitorId(CompetitorSavedEventArgs args)
        {
            _competitor.CompetitorIdentifier.Id = args.CompetitorId;
            
            if (_save.CanExecute(null))
            {
                _save.Execute(null);
            }
        }

        private void SetDirty(bool value = true)
        {
            IsDirty = value;
        }

        private readonly IAsyncCommand _cancel;
        private readonly IHubProxy _coachesHub;
        private readonly IHubProxy _competitionOnlyHub;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPermissionProvider _permissionProvider;
        private readonly IAsyncCommand _save;
        private string _assignedCoaches;
        private string _assignedCoachesTv;
        private ICompetitor _competitor;
        private bool _isDirty;
        private bool _showCoachesTv;
    }
}
