/*
 * Wraps a synchronized team as an editable competitor row, copying the dto's values into itself
 * with AutoMapper and tracking edits through PropertyChanged. Any change to a property other than
 * the dirty flags sets IsDirty, which gates the local save and cancel; SetDirty also makes the
 * cancel command re-query. GlobalRegister joins these commands to the entry list's shared save and
 * cancel and keeps IsOverallDirty in step with the shared save. Saving sends the wrapper itself
 * through the synchronized team hub, adopts the returned team as the baseline and publishes saved
 * and cache-update events.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using Prism.Commands;
using Prism.Events;
using MelbeVex.Ui.Infrastructure;
using AutoMapper;
using MelbeVex.Ui.Infrastructure.Events;
using ServiceContracts.SignalR;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.SynchronizedTeams;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// When built through the DevExpress POCO view-model source, the generated subclass raises
    /// PropertyChanged for the virtual auto-properties.
    /// </summary>
    [POCOViewModel]
    public class EntrySynchronizedTeamWrapper : SynchronizedTeamDto, ICompetitor
    {
        private readonly ICommand _cancel;
        private readonly IAsyncCommand _save;
        private readonly IHubProxy _synchronizedTeamHub;
        /// <summary>
        /// Baseline for cancel: the team given to the constructor, replaced by the hub's returned
        /// team after each successful save.
        /// </summary>
        private SynchronizedTeamDto _initialSynchronizedTeam;

        public EntrySynchronizedTeamWrapper(SynchronizedTeamDto synchronizedTeamDto, IServiceFactory factory)
            : this(synchronizedTeamDto)
        {
            // Only this constructor sets the hub, so only instances built with it can save.
            _synchronizedTeamHub = factory.GetSynchronizedTeamHub();
        }
        public EntrySynchronizedTeamWrapper(SynchronizedTeamDto synchronizedTeamDto)
        {
            _initialSynchronizedTeam = synchronizedTeamDto;
            // Copied before the change handler is attached, so loading the initial values does not
            // mark the wrapper dirty.
            Mapper.Map(synchronizedTeamDto, this);
            _save = new AsyncCommand(SaveItemToDatabase, () => IsDirty);

            // Fully qualified because both Prism.Commands and DevExpress.Mvvm declare a
            // DelegateCommand; it must be Prism's, since SetDirty casts to that type.
            _cancel = new Prism.Commands.DelegateCommand(HandleCancel, () => IsDirty);
            var notifyPropertyChanged = this as INotifyPropertyChanged;
            if (notifyPropertyChanged != null)
            {
                // SetDirty first runs from this handler, which is attached after _cancel exists,
                // so its cast never meets a null command.
                notifyPropertyChanged.PropertyChanged += DirtyHandlingOnPropertyChanged;
            }
        }

        public virtual bool IsDirty { get; set; }

        /// <summary>
        /// Event Dispatcher for Competition
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Command for global Save Command
        /// </summary>
        public CompositeCommand CommandGlobalSave { get; set; }

        /// <summary>
        /// Command for global Cancel Command
        /// </summary>
        public CompositeCommand CommandGlobalCancel { get; set; }

        /// <summary>
        /// Global commands for the whole Entry lists
        /// Defines the base local Save/Cancel commands.
        /// </summary>
        public IEntryGlobalActionsViewModel GlobalActions { get; set; }

        /// <summary>
        /// Identifier of editor's item model
        /// </summary>
        public Identifier CompetitorIdentifier
        {
            get
            {
                // The baseline team serves as the identifier; with no baseline an empty Identifier
                // is returned.
                return _initialSynchronizedTeam ?? new Identifier();
            }
        }

        public virtual bool IsOverallDirty { get; set; }

        public CompetitorType Type
        {
            get
            {
                return CompetitorType.SynchronizedTeam;
            }
        }

        /// <summary>
        /// Register commands 
        /// </summary>
        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.RegisterCommands(save, cancel);
        }

        /// <summary>
        /// Unregister commands
        /// </summary>
        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.UnregisterCommands(save, cancel);
        }

        /// <summary>
        /// Needs GlobalActions set beforehand; unregistering removes both the local commands and
        /// the CanExecuteChanged handler that registering added.
        /// </summary>
        public void GlobalRegister(bool unregister = false)
        {
            // Register globals
            CommandGlobalSave = GlobalActions.Save;
            CommandGlobalCancel = GlobalActions.Cancel;

            if (unregister)
            {
                UnregisterCommands(_save, _cancel);
                CommandGlobalSave.CanExecuteChanged -= OnGlobalCanExecuteChanged;
                return;
            }

            // Register the synchronized team's commands as global
            RegisterCommands(_save, _cancel);
            CommandGlobalSave.CanExecuteChanged += OnGlobalCanExecuteChanged;
        }

        /// <summary>
        /// Handler for the Save command
        /// </summary>
        public async Task SaveItemToDatabase()
        {
            await SaveSynchronizedTeam();
        }

        // Handling the dirty on POCO
        private void DirtyHandlingOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Changes to the dirty flags are skipped; otherwise SetDirty(false) would raise a
            // change on IsDirty and set it straight back to true.
            if (propertyChangedEventArgs.PropertyName.Contains("Dirty"))
            {
                return;
            }

            SetDirty(true);
        }

        /// <summary>
        /// Cancel event handler
        /// </summary>
        private void HandleCancel()
        {
            // Mapping raises a change per copied property and marks the wrapper dirty, so the flag
            // is cleared only afterwards.
            Mapper.Map(_initialSynchronizedTeam, this);
            SetDirty(false);
        }

        private void OnGlobalCanExecuteChanged(object sender, EventArgs e)
        {
            // For example, one dirty row among several registered saves gated on IsDirty is enough
            // for Any to return true.
            IsOverallDirty = CommandGlobalSave.RegisteredCommands.Any(c => c.CanExecute(null));
        }

        private async Task SaveSynchronizedTeam()
        {
            // The wrapper itself goes into the request, with no mapping to a separate dto.
            var synchronizedTeamRequest = new SaveSynchronizedTeamRequest
            {
                SynchronizedTeam = this
            };

            // If the hub call throws, nothing below runs: the baseline is unchanged and the
            // wrapper stays dirty.
            var synchronizedTeamResponse = await _synchronizedTeamHub.Invoke<SaveSynchronizedTeamResponse>("SaveSynchronizedTeam", synchronizedTeamRequest);

            _initialSynchronizedTeam = synchronizedTeamResponse.SynchronizedTeam;

            // The saved event reads Id only after this mapping, so it carries the returned team's
            // Id.
            Mapper.Map(synchronizedTeamResponse.SynchronizedTeam, this);

            SetDirty(false);

            // Needs EventAggregator to be set.
            EventAggregator.GetEvent<CompetitorSavedEvent>().Publish(new CompetitorSavedEventArgs
                                                      {
                                                          CompetitorId = Id
                                                      });

            EventAggregator.GetEvent<UpdateCacheEvent>().Publish(true);
        }

        private void SetDirty(bool value)
        {
            // Prism's DelegateCommand does not re-query on its own, so the cancel command is told
            // to raise CanExecuteChanged each time the flag is set.
            IsDirty = value;
            ((Prism.Commands.DelegateCommand)_cancel).RaiseCanExecuteChanged();
        }
    }
}
