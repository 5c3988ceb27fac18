/*
 * Lists teams from the team hub in pages of 10, tracks the selected team and wires its save and
 * cancel into the shared teams toolbar, and handles add and delete. Navigating in loads clubs,
 * shows the toolbar view and reloads; navigating out deactivates the sub-views and removes the
 * toolbar. A TeamListNeedsUpdateEvent also triggers a reload, and a version counter makes
 * overlapping reloads leave only the newest one filling the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Athletes.Teams;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.ViewModels.Teams
{
    public class TeamsViewModel : ViewModelBase, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly IHubProxy _teamHub;

        /// <summary>
        /// Incremented by each GetAllItems; a load whose captured number is stale drops its
        /// remaining pages.
        /// </summary>
        private int _loadVersion;

        public IClubProvider ClubProvider { get; set; }

        public INationProvider NationProvider { get; set; }

        public IPrismMessageBox PrismMessageBox { get; set; }

        public IRegionManager RegionManager { get; set; }

        public TeamWrapper SelectedTeam
        {
            get { return GetProperty(() => SelectedTeam); }
            set
            {
                // The old team unregisters before the new value is stored and the new one
                // registers after, so the composites drop the old team's save and cancel before
                // gaining the new team's; the published event carries null when the selection is
                // cleared.
                SelectedTeam?.GlobalRegister(true);
                SetProperty(() => SelectedTeam, value);
                SelectedTeam?.GlobalRegister();
                _eventAggregator.GetEvent<CompetitorSetEvent>().Publish(value);
            }
        }

        public bool ShowQualifiedColumn
        {
            get { return GetProperty(() => ShowQualifiedColumn); }
            set { SetProperty(() => ShowQualifiedColumn, value); }
        }

        public ITeamWrapperFactory TeamFactory { get; set; }

        public ObservableCollection<TeamWrapper> Teams { get; set; }

        /// <summary>
        /// Only creates the collection; the injecting constructor chains here so Teams exists
        /// before any command or event handler can use it.
        /// </summary>
        public TeamsViewModel()
        {
            Teams = new ObservableCollection<TeamWrapper>();
        }

        public TeamsViewModel(IServiceFactory factory, IEventAggregator eventAggregator, ITeamsGlobalActionsViewModel globalActionsViewModel)
            : this()
        {
            _teamHub = factory.GetTeamHub();
            _eventAggregator = eventAggregator;
            globalActionsViewModel.CommandAdd = new DelegateCommand(AddTeam);
            globalActionsViewModel.CommandDelete = new DelegateCommand(DeleteTeam, () => SelectedTeam != null);

            // Any TeamListNeedsUpdateEvent reloads the whole list; GetAllItems is async void, so
            // the subscriber does not wait for it.
            eventAggregator.GetEvent<TeamListNeedsUpdateEvent>().Subscribe(_ => { GetAllItems(); });
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            ClubProvider.LoadClubs();
            RegionManager.RequestNavigate("GlobalActionsRegion", "TeamsGlobalActionsView");
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);

            GetAllItems();
        }

        /// <summary>
        /// Delete a team.
        /// </summary>
        public async void DeleteTeam()
        {
            string question = string.Format(Properties.DeleteQuestion, SelectedTeam.DisplayName);
            bool delete = PrismMessageBox.AskUserConfirmation(Properties.Warning, question);
            if (!delete) return;

            // If team has not been saved 
            if (SelectedTeam.CompetitorIdentifier.Id == 0)
            {
                // .. simply remove from the list of teams.
                Teams.Remove(SelectedTeam);
                return;
            }

            // The team is kept in a local because the selection can change during the await; the
            // request Id is read before the await, so it belongs to this team.
            var team = SelectedTeam;
            // Remove the team from the database.
            var responseTask = _teamHub.Invoke<DeleteTeamResponse>("DeleteTeam",
                new DeleteTeamRequest
                {
                    Id = SelectedTeam.CompetitorIdentifier
                });
            var deleteTeam = await responseTask;

            // Any listed participation blocks the delete; the entries are only shown, one per
            // line, after the formatted warning.
            if (deleteTeam.Participations.Count > 0)
            {
                // The team has participations. Delete not possible.
                string message = string.Format(Properties.AthleteAssignmentWarning, team.DisplayName, Environment.NewLine);
                deleteTeam.Participations.ToList().ForEach(i => message += "\n" + i);
                PrismMessageBox.ShowUserNotification(Properties.Information, message);
            }
            else
            {
                // Close the edit windows.
                TeamFactory.Dispose(team);

                Teams.Remove(team);
                // Clears the selection only if the user has not picked a different team while the
                // delete was in flight.
                if (SelectedTeam == team) SelectedTeam = null;
            }
        }

        /// <summary>
        /// Get all teams.
        /// </summary>
        protected async void GetAllItems()
        {
            foreach (var team in Teams)
            {
                TeamFactory.Dispose(team);
            }
            Teams.Clear();
            var version = ++_loadVersion;
            // Pages start at 0, 10, 20 and so on; the loop stops on the first empty page or a null
            // response, so 15 teams take three calls (10, 5, then 0 items).
            var request = new ListFilterRequest { StartIndex = 0, Count = 10 };
            GetTeamListResponse response;
            do
            {
                response = await _teamHub.Invoke<GetTeamListResponse>("GetTeamList", request);
                // A newer load has started; returning here also skips setting ShowQualifiedColumn,
                // which the newer load sets when it finishes.
                if (version != _loadVersion) return;
                if (response == null) break;
                foreach (var team in response.Teams)
                {
                    Teams.Add(TeamFactory.Create(team));
                }

                request.StartIndex += request.Count;
            } while (response.Teams.Count > 0);
            
            // The qualified column shows only when at least one loaded team is qualified; after a
            // null response it reflects the teams loaded so far.
            ShowQualifiedColumn = Teams.Any(t => t.IsQualified);
        }

        private void AddTeam()
        {
            var teamWrapper = TeamFactory.Create(new TeamDto());
            // The "N" indicator marks the team as new; until it is saved, DeleteTeam and the
            // wrapper's cancel read its Id of 0 as unsaved and remove it without a server call.
            teamWrapper.ModificationIndicator = "N";
            Teams.Add(teamWrapper);
            SelectedTeam = teamWrapper;
        }
    }
}
