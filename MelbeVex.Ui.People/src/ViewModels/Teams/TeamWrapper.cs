/*
 * Wraps a TeamDto as an editable, dirty-tracked team: AutoMapper copies the DTO into the bindable
 * properties, and the original DTO is kept as the saved state. Its save and cancel commands are
 * enabled only while dirty and are plugged into the shared toolbar's composite Save and Cancel
 * through GlobalRegister, which the list view model calls on selection changes. Saving sends a
 * mapped copy to the team hub, copies the reply back into the kept DTO, clears dirty state and
 * publishes CompetitorSavedEvent; cancelling maps the kept DTO back over the edits.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Teams;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.ViewModels.Teams
{
    public class TeamWrapper : DirtyIndicationViewModel, ICompetitor
    {
        private readonly DelegateCommand _cancel;
        private readonly TeamDto _initialTeam;
        private readonly DelegateCommand _save;
        private readonly IHubProxy _teamHub;
        private bool _isOverallDirty;
        private bool _isQualified;
        private string _modificationIndicator;
        private string _name;
        private string _nocCode;
        private string _sequenceNumber;

        public CompositeCommand CommandGlobalCancel { get; set; }

        public CompositeCommand CommandGlobalSave { get; set; }

        public Identifier CompetitorIdentifier
        {
            // Returns the kept DTO itself, so the Id reflects the last saved state: SaveTeam maps
            // the server reply into that DTO, and HandleCancel and DeleteTeam read Id 0 as not yet
            // saved.
            get { return _initialTeam ?? new Identifier(); }
        }

        public string DisplayName
        {
            // Reads from the kept DTO rather than the editable properties, so unsaved edits do not
            // show here.
            get { return _initialTeam.DisplayName; }
        }

        public IEventAggregator EventAggregator { get; set; }

        public ITeamsGlobalActionsViewModel GlobalActions { get; set; }

        public virtual bool IsOverallDirty
        {
            get { return _isOverallDirty; }
            set
            {
                _isOverallDirty = value;
                RaisePropertyChanged(nameof(IsOverallDirty));
            }
        }

        public bool IsQualified
        {
            get { return _isQualified; }
            set
            {
                _isQualified = value;
                RaisePropertyChanged();
            }
        }

        public string ModificationIndicator
        {
            get { return _modificationIndicator; }
            set
            {
                _modificationIndicator = value;
                RaisePropertyChanged();
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        public INationProvider NationProvider { get; set; }

        public string NocCode
        {
            get { return _nocCode; }
            set
            {
                _nocCode = value;
                RaisePropertyChanged();
            }
        }

        public string SequenceNumber
        {
            get { return _sequenceNumber; }
            set
            {
                _sequenceNumber = value;
                RaisePropertyChanged();
            }
        }

        public CompetitorType Type
        {
            get { return CompetitorType.Team; }
        }

        public TeamWrapper(TeamDto team, IServiceFactory factory)
        {
            _initialTeam = team;
            Mapper.Map(team, this);

            _save = new DelegateCommand(SaveItemToDatabase, () => IsDirty);
            _cancel = new DelegateCommand(HandleCancel, () => IsDirty);
            // Every dirty change re-queries both CanExecute predicates, so save and cancel turn on
            // and off with IsDirty.
            DirtyChanged += (sender, args) =>
            {
                _save.RaiseCanExecuteChanged();
                _cancel.RaiseCanExecuteChanged();
            };

            _teamHub = factory.GetTeamHub();

            // Called after the constructor's mapping so a new wrapper starts clean with save and
            // cancel disabled.
            SetDirty(false);
        }

        public void GlobalRegister(bool unregister = false)
        {
            // The composites are re-read from GlobalActions on each call, so unregistering removes
            // the handler from the same Save composite it was added to.
            CommandGlobalSave = GlobalActions.Save;
            CommandGlobalCancel = GlobalActions.Cancel;

            if (unregister)
            {
                UnregisterCommands(_save, _cancel);
                CommandGlobalSave.CanExecuteChanged -= OnGlobalCanExecuteChanged;
            }
            else
            {
                RegisterCommands(_save, _cancel);
                CommandGlobalSave.CanExecuteChanged += OnGlobalCanExecuteChanged;
            }
        }

        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.RegisterCommands(save, cancel);
        }

        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.UnregisterCommands(save, cancel);
        }

        /// <summary>
        /// Save the team to the database.
        /// </summary>
        protected async void SaveItemToDatabase()
        {
            try
            {
                await SaveTeam();
            }
            catch (Exception ex)
            {
                // The edits stay dirty, so save remains available to try again.
                System.Diagnostics.Trace.TraceError("Saving team failed: " + ex);
            }
        }

        private void HandleCancel()
        {
            // An unsaved team is cancelled by running the toolbar's Delete command, which may
            // remove it from the list; the mapping back and SetDirty(false) still run afterwards.
            if (_initialTeam.Id == 0)
            {
                GlobalActions.CommandDelete?.Execute(null);
            }

            Mapper.Map(_initialTeam, this);
            SetDirty(false);
        }

        private void OnGlobalCanExecuteChanged(object sender, EventArgs e)
        {
            // True when any save command registered in the composite can run, not only this
            // team's.
            IsOverallDirty = CommandGlobalSave.RegisteredCommands.Any(c => c.CanExecute(null));
        }

        /// <summary>
        /// Save the team.
        /// </summary>
        private async Task SaveTeam()
        {
            var request = new SaveTeamRequest
            {
                Team = Mapper.Map<TeamDto>(this)
            };
            var response = await _teamHub.Invoke<SaveTeamResponse>("SaveTeam", request);
            // The reply is copied into the kept DTO so a later cancel restores the saved values
            // and CompetitorIdentifier picks up the server's Id.
            Mapper.Map(response.Team, _initialTeam);
            SetDirty(false);
            EventAggregator.GetEvent<CompetitorSavedEvent>().Publish(new CompetitorSavedEventArgs{CompetitorId = CompetitorIdentifier.Id});
        }
    }
}
