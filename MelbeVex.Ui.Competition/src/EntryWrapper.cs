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
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Editable person of the entry list. POCOViewModel lets DevExpress generate a proxy subclass
    /// whose virtual properties raise PropertyChanged, which drives the dirty tracking; its Save
    /// and Cancel are registered with the entry list's global actions.
    /// </summary>
    [POCOViewModel]
    public class EntryWrapper : PersonDto, ICompetitor
    {
        private readonly ICommand _cancel;
        private readonly IHubProxy _peopleHub;
        private readonly IAsyncCommand _save;
        private PersonDto _initialPerson;

        public EntryWrapper(PersonDto personDto, AdditionalLanguage additionalLanguage, IServiceFactory factory)
            : this(personDto)
        {
            _peopleHub = factory.GetPeopleHub();
            ShowAdditionalLanguage = additionalLanguage != AdditionalLanguage.English;
        }

        public EntryWrapper(PersonDto personDto)
        {
            _initialPerson = personDto;
            // The mapping runs before the PropertyChanged handler is attached, so filling the
            // wrapper from the DTO does not mark it dirty.
            Mapper.Map(personDto, this);
            _save = new AsyncCommand(SaveItemToDatabase, () => IsDirty);
            _cancel = new DevExpress.Mvvm.DelegateCommand(HandleCancel, () => IsDirty);
            if (this is INotifyPropertyChanged notifyPropertyChanged)
            {
                notifyPropertyChanged.PropertyChanged += DirtyHandlingOnPropertyChanged;
            }
        }

        public CompositeCommand CommandGlobalCancel { get; set; }

        public CompositeCommand CommandGlobalSave { get; set; }

        /// <summary>
        /// The last saved person, so this follows the saved state rather than the unsaved edits.
        /// </summary>
        public Identifier CompetitorIdentifier => _initialPerson ?? new Identifier();

        public IEventAggregator EventAggregator { get; set; }

        public IEntryGlobalActionsViewModel GlobalActions { get; set; }

        public virtual bool IsDirty { get; set; }

        public virtual bool IsOverallDirty { get; set; }

        public bool ShowAdditionalLanguage { get; }

        public CompetitorType Type => CompetitorType.Person;

        string ICompetitor.DisplayName => base.DisplayName;

        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.RegisterCommands(save, cancel);
        }

        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.UnregisterCommands(save, cancel);
        }

        /// <summary>
        /// Pass true to undo an earlier registration; every registration must be matched by an
        /// unregister, or the global commands keep this wrapper alive.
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
            var response = await _peopleHub.Invoke<SavePersonResponse>("SavePerson", new SavePersonRequest
            {
                SavePerson = this
            });

            // The server reply becomes the new baseline that Cancel restores.
            _initialPerson = response.SavePerson;
            Mapper.Map<PersonDto, EntryWrapper>(response.SavePerson, this);

            // Cleared after the mapping, which would otherwise leave the item dirty again.
            IsDirty = false;

            EventAggregator.GetEvent<CompetitorSavedEvent>().Publish(new CompetitorSavedEventArgs
            {
                CompetitorId = Id
            });
            EventAggregator.GetEvent<UpdateCacheEvent>().Publish(true);
        }

        private void DirtyHandlingOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IsDirty and IsOverallDirty changes are skipped, or the item would stay dirty.
            if (e.PropertyName.Contains("Dirty"))
            {
                return;
            }

            IsDirty = true;
        }

        private void HandleCancel()
        {
            Mapper.Map(_initialPerson, this);
            IsDirty = false;
        }

        private void OnGlobalCanExecuteChanged(object sender, EventArgs e)
        {
            IsOverallDirty = CommandGlobalSave.RegisteredCommands.Any(c => c.CanExecute(null));
        }
    }
}
