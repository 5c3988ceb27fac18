/*
 * Wraps a person record as an editable competitor view model that tracks unsaved edits and saves
 * them through a SignalR people hub. The constructor copies the record onto itself with AutoMapper
 * and keeps it as the baseline. It then listens to its own PropertyChanged, so any edit sets
 * IsDirty, which enables the save and cancel commands. GlobalRegister attaches those commands to
 * shared composite save and cancel commands and follows whether any registered command can run.
 * Saving replaces the baseline and fields with the server's reply, clears IsDirty and publishes
 * saved and cache-refresh events.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition
{
    [POCOViewModel]
    public class OfficialWrapper : PersonDto, ICompetitor
    {
        #region Member Level Variables

        private readonly ICommand _cancel;
        private readonly IHubProxy _peopleHub;
        private readonly IAsyncCommand _save;
        private PersonDto _initialPerson;
        #endregion Member Level Variables

        #region Public Properties

        public CompositeCommand CommandGlobalCancel { get; set; }
        public CompositeCommand CommandGlobalSave { get; set; }
        /// <summary>
        /// When no baseline person exists, a fresh Identifier is returned instead.
        /// </summary>
        public Identifier CompetitorIdentifier => _initialPerson ?? new Identifier();
        public IEventAggregator EventAggregator { get; set; }
        public IOfficialGlobalActionsViewModel GlobalActions { get; set; }
        /// <summary>
        /// Virtual so the POCO view-model proxy can raise change notifications for it, which the
        /// command CanExecute checks and the dirty filter depend on.
        /// </summary>
        public virtual bool IsDirty { get; set; }
        public virtual bool IsOverallDirty { get; set; }
        public bool IsLanrotroFeature { get; set; }
        public bool ShowAdditionalLanguage { get; }
        public CompetitorType Type => CompetitorType.Person;

        string ICompetitor.DisplayName => base.DisplayName;

        #endregion Public Properties

        #region Constructors

        public OfficialWrapper(PersonDto personDto, AdditionalLanguage additionalLanguage,
            IPermissionProvider permissionProvider, IServiceFactory factory)
            : this(personDto, permissionProvider)
        {
            // Only this constructor obtains the people hub that SavePerson invokes.
            _peopleHub = factory.GetPeopleHub();
            // Any language other than English turns on the additional-language display.
            ShowAdditionalLanguage = additionalLanguage != AdditionalLanguage.English;
        }

        public OfficialWrapper(PersonDto personDto, IPermissionProvider permissionProvider)
        {
            _initialPerson = personDto;
            IsLanrotroFeature = permissionProvider.Permissions[PermissionForFeatureDto.UsFederation];
            // Mapping runs before the PropertyChanged handler is attached, so copying the initial
            // values does not mark the object dirty.
            Mapper.Map(personDto, this);
            _save = new AsyncCommand(SaveItemToDatabase, () => IsDirty);
            _cancel = new DevExpress.Mvvm.DelegateCommand(HandleCancel, () => IsDirty);
            // Dirty tracking is attached only when this instance implements
            // INotifyPropertyChanged; otherwise edits never set IsDirty.
            var databaseEntity = this as INotifyPropertyChanged;
            if (databaseEntity != null)
                databaseEntity.PropertyChanged += DirtyHandlingOnPropertyChanged;
        }
        #endregion Constructors

        #region Public Methods

        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.RegisterCommands(save, cancel);
        }


        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.UnregisterCommands(save, cancel);
        }

        /// <summary>
        /// GlobalActions must be set before this is called; pass true to detach the same commands
        /// and handler that a previous call attached.
        /// </summary>
        public void GlobalRegister(bool unregister = false)
        {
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

        public async Task SaveItemToDatabase()
        {
            await SavePerson();
        }

        #endregion Public Methods

        #region Private Methods

        private void DirtyHandlingOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Skips IsDirty and IsOverallDirty so setting them does not loop; editing any other
            // property raises its change and sets IsDirty to true.
            if (propertyChangedEventArgs.PropertyName.Contains("Dirty"))
                return;
            SetDirty(true);
        }

        private void HandleCancel()
        {
            // Restoring the baseline raises change events that mark the object dirty again, so the
            // flag is cleared after mapping.
            Mapper.Map(_initialPerson, this);
            SetDirty(false);
        }

        private void OnGlobalCanExecuteChanged(object sender, EventArgs e)
        {
            // True when any command registered in the shared save command, from any wrapper, can
            // currently execute.
            IsOverallDirty = CommandGlobalSave.RegisteredCommands.Any(c => c.CanExecute(null));
        }

        private async Task SavePerson()
        {
            var req = new SavePersonRequest
            {
                SavePerson = this
            };

            var res = await _peopleHub.Invoke<SavePersonResponse>("SavePerson", req);

            // The server's copy becomes the new baseline, so a later cancel reverts to the saved
            // values.
            _initialPerson = res.SavePerson;

            Mapper.Map<PersonDto, OfficialWrapper>(res.SavePerson, this);

            // Cleared after mapping because mapping the reply raised changes that set IsDirty.
            SetDirty(false);

            // Id is read after mapping, so it carries the server's value.
            EventAggregator.GetEvent<CompetitorSavedEvent>().Publish(new CompetitorSavedEventArgs
            {
                CompetitorId = Id
            });

            EventAggregator
                .GetEvent<UpdateCacheEvent>()
                .Publish(true);
        }

        private void SetDirty(bool value)
        {
            IsDirty = value;
        }
        #endregion Private Methods
    }
}
