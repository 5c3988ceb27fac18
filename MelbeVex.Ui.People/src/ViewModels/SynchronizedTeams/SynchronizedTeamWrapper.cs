/*
 * Wraps a synchronized team as an editable competitor with notifying name, club, federation id,
 * NOC code and modification indicator properties that Mapper fills from a SynchronizedTeamDto
 * snapshot. Dirty state comes from the DirtyIndicationViewModel base, and the save and cancel
 * commands run only while IsDirty is true. Saving maps the wrapper back into a DTO, sends it
 * through the synchronized-team hub and remaps the returned team, while cancelling remaps the
 * stored snapshot. GlobalRegister joins or leaves the shared composite commands that GlobalActions
 * holds, so GlobalActions must be set first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Prism.Commands;
using DelegateCommand = Prism.Commands.DelegateCommand;
using Prism.Events;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.SynchronizedTeams;
using ServiceContracts.Settings;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.ViewModels.SynchronizedTeams
{
    public class SynchronizedTeamWrapper: DirtyIndicationViewModel, ICompetitor
    {
        private readonly DevExpress.Mvvm.DelegateCommand _cancel;
        private readonly IAsyncCommand _save;
        private readonly IHubProxy _synchronizedTeamHub;
        private string _club;
        private string _federationId;
        /// <summary>
        /// Last loaded or saved team; cancel restores it, and DisplayName and CompetitorIdentifier
        /// read from it instead of from the edited properties.
        /// </summary>
        private SynchronizedTeamDto _initialSynchronizedTeam;
        private bool _isOverallDirty;
        private string _modificationIndicator;
        private string _name;
        private string _nocCode;
        
        public string Club
        {
            get => _club;
            set
            {
                _club = value;
                RaisePropertyChanged();
            }
        }
        
        public CompositeCommand CommandGlobalCancel { get; set; }
        
        public CompositeCommand CommandGlobalSave { get; set; }
        
        public Identifier CompetitorIdentifier => _initialSynchronizedTeam ?? new Identifier();

        /// <summary>
        /// Read from the snapshot, so edits to the properties leave it unchanged until a save
        /// stores a new snapshot.
        /// </summary>
        public string DisplayName => _initialSynchronizedTeam.DisplayName;

        public IEventAggregator EventAggregator { get; set; }
        
        public string FederationId
        {
            get => _federationId;
            set
            {
                _federationId = value;
                RaisePropertyChanged();
            }
        }
        
        public ISynchronizedTeamsGlobalActionsViewModel GlobalActions { get; set; }
        
        public virtual bool IsOverallDirty
        {
            get => _isOverallDirty;
            set
            {
                _isOverallDirty = value;
                RaisePropertyChanged(nameof(IsOverallDirty));
            }
        }
        
        public string ModificationIndicator
        {
            get => _modificationIndicator;
            set
            {
                _modificationIndicator = value;
                RaisePropertyChanged();
            }
        }
        
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }
        
        public string NocCode
        {
            get => _nocCode;
            set
            {
                _nocCode = value;
                RaisePropertyChanged();
            }
        }

        public CompetitorType Type => CompetitorType.SynchronizedTeam;

        public SynchronizedTeamWrapper(SynchronizedTeamDto synchronizedTeam, IServiceFactory factory)
        {
            _initialSynchronizedTeam = synchronizedTeam;

            Mapper.Map(synchronizedTeam, this);
            
            _save = new AsyncCommand(SaveItemToDatabase, () => IsDirty);
            
            _cancel = new DevExpress.Mvvm.DelegateCommand(HandleCancel, () => IsDirty);

            _synchronizedTeamHub = factory.GetSynchronizedTeamHub();
            
            // Runs after the initial mapping, so the values just loaded are the clean starting
            // state.
            SetDirty(false);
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
        /// Takes the Save and Cancel composites from GlobalActions, then adds this wrapper's
        /// commands and subscribes to save changes, or with unregister true removes both commands
        /// and unsubscribes.
        /// </summary>
        public void GlobalRegister(bool unregister = false)
        {
            CommandGlobalSave = GlobalActions.Save;
            CommandGlobalCancel = GlobalActions.Cancel;

            if (unregister)
            {
                UnregisterCommands(_save, _cancel);
                CommandGlobalSave.CanExecuteChanged -= OnGlobalCanExecuteChanged;

                return;
            }

            RegisterCommands(_save, _cancel);
            CommandGlobalSave.CanExecuteChanged += OnGlobalCanExecuteChanged;
        }
        
        public async Task SaveItemToDatabase()
        {
            await SaveSynchronizedTeam();
        }

        public async Task SaveSynchronizedTeam()
        {
            // The cast succeeds only if the object Mapper returns is a SaveSynchronizedTeamDto at
            // runtime; otherwise it throws InvalidCastException before the hub is called.
            var request = new SaveSynchronizedTeamRequest { SynchronizedTeam = (SaveSynchronizedTeamDto) Mapper.Map<SynchronizedTeamDto>(this) };
            
            var result = await _synchronizedTeamHub.Invoke<SaveSynchronizedTeamResponse>(
                "SaveSynchronizedTeam",
                new object[] { request });

            // The returned team becomes the snapshot and is mapped back before SetDirty(false), so
            // the reset follows the mapped values.
            _initialSynchronizedTeam = result.SynchronizedTeam;
        
            Mapper.Map(_initialSynchronizedTeam, this);
            SetDirty(false);
        
            // CompetitorIdentifier now reads the returned team, so a new team is announced with
            // the Id from the response.
            EventAggregator.GetEvent<CompetitorSavedEvent>().Publish(new CompetitorSavedEventArgs { CompetitorId = CompetitorIdentifier.Id });
        }

        private void HandleCancel()
        {
            // Id 0 means the team was never saved, so cancelling also runs the shared delete
            // command before the snapshot is restored.
            if (CompetitorIdentifier.Id == 0)
            {
                GlobalActions.CommandDelete?.Execute(null);
            }

            Mapper.Map(_initialSynchronizedTeam, this);

            SetDirty(false);
        }

        private void OnGlobalCanExecuteChanged(object sender, EventArgs e)
        {
            // True while any command in the shared save composite can execute; this wrapper's save
            // command can while it is dirty, so one dirty wrapper among three registered makes it
            // true.
            IsOverallDirty = CommandGlobalSave.RegisteredCommands.Any(c => c.CanExecute(null));
        }
    }
}
