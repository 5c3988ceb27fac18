/*
 * Wraps a person as an editable competitor, filled from a PersonDto snapshot by Mapper. Any
 * property change except the dirty flags marks it dirty, which enables its save and cancel
 * commands. Save sends the wrapper through the people hub and stores the returned person as the
 * new snapshot. Cancel maps the old snapshot back. GlobalActions must be set before GlobalRegister
 * joins the shared composite commands.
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
using Prism.Commands;
using DelegateCommand = Prism.Commands.DelegateCommand;
using Prism.Events;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.ViewModels.People
{
    [POCOViewModel]
    public class PersonWrapper : PersonDto, ICompetitor
    {
        private readonly DelegateCommand _cancel;

        private readonly IHubProxy _peopleHub;

        private readonly IAsyncCommand _save;

        /// <summary>
        /// Last loaded or saved state; cancel restores it and CompetitorIdentifier reads from it.
        /// </summary>
        private PersonDto _initialPerson;
        
        public CompositeCommand CommandGlobalCancel { get; set; }
        
        public CompositeCommand CommandGlobalSave { get; set; }
        
        public Identifier CompetitorIdentifier => _initialPerson ?? new Identifier();

        public IEventAggregator EventAggregator { get; set; }
        
        public IPersonGlobalActionsViewModel GlobalActions { get; set; }
        
        public virtual bool IsDirty { get; set; }
        
        public virtual bool IsOverallDirty { get; set; }
        
        public bool IsLanrotroFeature { get; set; }
        
        public IPermissionProvider PermissionProvider { get; set; }
        
        public bool ShowAdditionalLanguage { get; }

        public CompetitorType Type => CompetitorType.Person;

        string ICompetitor.DisplayName => base.DisplayName;

        public PersonWrapper(PersonDto personDto, AdditionalLanguage additionalLanguage, IPermissionProvider permissionProvider = null)
        {
            _initialPerson = personDto;
            ShowAdditionalLanguage = additionalLanguage != AdditionalLanguage.English;
            var isUsfs = permissionProvider?.Permissions[PermissionForFeatureDto.UsFederation] ?? false;
            
            Mapper.Map(personDto, this);

            // True with the US federation permission or a non-empty CityState; a null CityState
            // makes the lifted comparison false, so without that permission both null and "" give
            // false.
            IsLanrotroFeature = isUsfs || (personDto.CityState?.Length > 0);
            
            _save = new AsyncCommand(SaveItemToDatabase, () => IsDirty);
            
            _cancel = new DelegateCommand(HandleCancel, () => IsDirty);

            // Attached only after the initial mapping, so loaded values do not mark the wrapper
            // dirty; the test passes when the runtime object, such as the DevExpress POCO proxy
            // for this class, implements INotifyPropertyChanged.
            if (this is INotifyPropertyChanged notifyPropertyChanged)
            {
                notifyPropertyChanged.PropertyChanged += DirtyHandlingOnPropertyChanged;
            }
        }
        
        public PersonWrapper(PersonDto personDto, AdditionalLanguage additionalLanguage, IPermissionProvider permissionProvider, IServiceFactory factory) : this(personDto, additionalLanguage, permissionProvider)
        {
            _peopleHub = factory.GetPeopleHub();
            var accreditationHub = factory.GetAccreditationHub();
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
        /// Reads the shared composites from GlobalActions, then either adds both commands and
        /// listens for save changes, or removes them and detaches when unregister is true.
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
            await SavePerson();
        }

        private void DirtyHandlingOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Without this filter, SetDirty(false) would raise an IsDirty change that immediately
            // set the wrapper dirty again.
            if (propertyChangedEventArgs.PropertyName.Contains("Dirty")) return;

            SetDirty(true);
        }

        private void HandleCancel()
        {
            // An Id of 0 marks a person never saved, so cancelling also runs the shared delete
            // command.
            if (Id == 0)
            {
                GlobalActions.Delete?.Execute(null);
            }

            Mapper.Map(_initialPerson, this);

            // Must follow the mapping, because each property the mapping changes fires the handler
            // that sets the wrapper dirty.
            SetDirty(false);
        }

        private void OnGlobalCanExecuteChanged(object sender, EventArgs e)
        {
            // True while any registered command can execute; with two wrappers registered and one
            // dirty, it is true.
            IsOverallDirty = CommandGlobalSave.RegisteredCommands.Any(c => c.CanExecute(null));
        }

        private async Task SavePerson()
        {
            var request = new SavePersonRequest { SavePerson = this };
            // The wrapper itself is the payload.
            var result = await _peopleHub.Invoke<SavePersonResponse>("SavePerson", new object[] { request });

            _initialPerson = result.SavePerson;
        
            Mapper.Map(_initialPerson, this);
            SetDirty(false);
        
            // Published after remapping, so Id is the one returned by the hub, even for a person
            // that had Id 0.
            EventAggregator.GetEvent<CompetitorSavedEvent>().Publish(new CompetitorSavedEventArgs { CompetitorId = Id });
        }
        
        private void SetDirty(bool value)
        {
            IsDirty = value;
            // Cancel's CanExecute reads IsDirty, so it is refreshed on every change.
            _cancel.RaiseCanExecuteChanged();
        }
    }
}
