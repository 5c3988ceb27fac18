/*
 * Manages custom setup and custom validation rule files for the flexible competition data view. A
 * SetupWrapper received through navigation parameters holds the lists, the selections and the
 * current XML. Its events are subscribed while the view is navigated to, and they trigger XML
 * loading or switch on edit mode. Import reads a chosen file and saves its text through the
 * parameter or validation hub. Delete asks for confirmation and removes the selected rule. After
 * each successful save or delete, the matching list is fetched again and pushed into the wrapper.
 * The tree-selection subscription keeps the current competition, which decides whether import is
 * allowed.
 */
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Setup;
using ServiceContracts.SignalR;
using ServiceContracts.Validator;
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using ServiceContracts.Events;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties;

    public class FlexibleCompetitionDataViewModel : ViewModelBase, INavigationAware, IFlexibleCompetitionDataViewModel
    {
        #region private fields

        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _parameterHub;
        private readonly IHubProxy _validationHub;
        /// <summary>
        /// Last competition from the tree selection; null until one arrives, which keeps
        /// CommandImport disabled.
        /// </summary>
        private CompetitionDto _competitionDto;
        /// <summary>
        /// Supplied only by OnNavigatedTo, so the commands and the hub-result handlers need a
        /// navigation to have happened first.
        /// </summary>
        private SetupWrapper _setupWrapper;

        #endregion private fields

        #region public properties

        public ICommand CommandDeleteSetup { get; private set; }

        public ICommand CommandDeleteValidation { get; private set; }

        public ICommand<ImportInformation?> CommandImport { get; private set; }

        public IOpenFileDialogService OpenFileDialogService => GetService<IOpenFileDialogService>();

        public IPrismMessageBox PrismMessageBox { get; set; }

        public SetupWrapper SetupWrapper
        {
            get => _setupWrapper;
            set
            {
                _setupWrapper = value;
                RaisePropertyChanged();
            }
        }

        #endregion public properties

        #region constructor

        public FlexibleCompetitionDataViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _parameterHub = factory.GetParameterHub();
            _validationHub = factory.GetValidationHub();
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelectionChanged);

            CreateCommands();
        }

        #endregion constructor

        #region public methods

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Unhooks the handlers attached in OnNavigatedTo, so a wrapper left behind no longer
            // triggers hub calls or edit mode.
            if (SetupWrapper == null)
            {
                return;
            }

            SetupWrapper.DirtyChanged -= SetupWrapperOnDirtyChanged;
            SetupWrapper.CustomSetupNameChanged -= SetupWrapperOnCustomSetupNameChanged;
            SetupWrapper.CustomValidationNameChanged -= SetupWrapperOnCustomValidationNameChanged;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing parameter, or one that is not a SetupWrapper, leaves SetupWrapper null and
            // attaches no handlers.
            SetupWrapper = navigationContext.Parameters[NavigationParameterNames.CompetitionName] as SetupWrapper;
            if (SetupWrapper == null)
            {
                return;
            }

            SetupWrapper.DirtyChanged += SetupWrapperOnDirtyChanged;
            SetupWrapper.CustomSetupNameChanged += SetupWrapperOnCustomSetupNameChanged;
            SetupWrapper.CustomValidationNameChanged += SetupWrapperOnCustomValidationNameChanged;
        }
        #endregion public methods

        #region private methods

        private void CreateCommands()
        {
            // Import is enabled only for a selected competition that is not international.
            CommandImport = new DelegateCommand<ImportInformation?>(OnImport, information => _competitionDto != null && !_competitionDto.IsInternationalCompetition);

            CommandDeleteSetup = new DelegateCommand(OnDeleteSetup);
            CommandDeleteValidation = new DelegateCommand(OnDeleteValidation);
        }

        private async void DeleteCustomSetup(string name)
        {
            // The hub method name comes from nameof, so renaming this method changes the server
            // call. On error a notification is shown and the list is left as it was.
            var deleteCustomSetup = await _parameterHub.Invoke<Response>(nameof(DeleteCustomSetup), new DeleteValidationRequest { Name = name });
            if (deleteCustomSetup.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Properties.Properties.Error, deleteCustomSetup.ErrorMessage, null);
                return;
            }

            // Refetches all custom setups instead of editing the local list, so the wrapper
            // matches the server after the delete.
            var response = await _parameterHub.Invoke<GetSetupsResponse>("GetCustomSetups", new ServiceContracts.Request());
            SetupWrapper.UpdateCustomSetups(response.CustomSetups);
        }

        /// <summary>
        /// Same flow as DeleteCustomSetup, on the validation hub; the hub method name is also taken
        /// from nameof.
        /// </summary>
        private async void DeleteCustomValidation(string name)
        {
            var deleteCustomValidation = await _validationHub.Invoke<Response>(nameof(DeleteCustomValidation), new DeleteValidationRequest { Name = name });
            if (deleteCustomValidation.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Properties.Properties.Error, deleteCustomValidation.ErrorMessage, null);
                return;
            }

            var response = await _validationHub.Invoke<GetValidationsResponse>("GetCustomValidations", new ServiceContracts.Request());
            SetupWrapper.UpdateCustomValidations(response.CustomValidations);
        }

        /// <summary>
        /// Runs on each custom-setup name change and stores the server's XML for that name in the
        /// wrapper.
        /// </summary>
        private async void GetCustomSetupXml(string name)
        {
            var response = await _parameterHub.Invoke<GetSetupXmlResponse>("GetCustomSetupXml",
                new GetSetupXmlRequest
                {
                    Name = name
                });

            SetupWrapper.CustomSetupXml = response.Xml;
        }

        private async void GetCustomValidationXml(string name)
        {
            var response = await _validationHub.Invoke<GetValidationXmlResponse>("GetCustomValidationXml",
                new GetValidationXmlRequest
                {
                    Name = name
                });

            SetupWrapper.CustomValidationXml = response.Xml;
        }

        /// <summary>
        /// Sends the raw file text as XML. On success it refreshes the setup list and then shows
        /// the success notice; on error it shows only the server's message.
        /// </summary>
        private async void ImportCustomSetup(string xml)
        {
            var importCustomSetup = await _parameterHub.Invoke<Response>("SaveCustomSetup", new SaveSetupRequest { Xml = xml });
            if (importCustomSetup.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Properties.Properties.Error, importCustomSetup.ErrorMessage, null);
                return;
            }

            var response = await _parameterHub.Invoke<GetSetupsResponse>("GetCustomSetups", new ServiceContracts.Request());
            SetupWrapper.UpdateCustomSetups(response.CustomSetups);
            ShowMessageBox();
        }

        private async void ImportCustomVerification(string xml)
        {
            var importCustomValidation = await _validationHub.Invoke<Response>("SaveCustomValidation", new SaveValidationRequest { Xml = xml });
            if (importCustomValidation.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Properties.Properties.Error, importCustomValidation.ErrorMessage, null);
                return;
            }

            var response = await _validationHub.Invoke<GetValidationsResponse>("GetCustomValidations", new ServiceContracts.Request());
            SetupWrapper.UpdateCustomValidations(response.CustomValidations);
            ShowMessageBox();
        }

        private void OnDeleteSetup()
        {
            var name = SetupWrapper.SelectedCustomSetup;
            // Quietly does nothing when no setup is selected or the selected name is not in the
            // loaded list.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            var setup = SetupWrapper.CustomSetups.FirstOrDefault(dto => dto.Name == name);

            if (setup == null)
            {
                return;
            }

            var result = PrismMessageBox.AskUserConfirmation(Properties.Properties.Warning, string.Format(Properties.Properties.ReallyDeleteCustomRule, name));

            if (!result)
            {
                return;
            }

            // The selection is cleared before the asynchronous delete starts, so it no longer
            // names the rule being removed.
            SetupWrapper.SelectedCustomSetup = string.Empty;
            DeleteCustomSetup(setup.Name);
        }

        private void OnDeleteValidation()
        {
            // Mirrors OnDeleteSetup for validations, with the same checks, confirmation text and
            // clearing order.
            var name = SetupWrapper.SelectedCustomValidation;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            var validation = SetupWrapper.CustomValidations.FirstOrDefault(dto => dto.Name == name);

            if (validation == null)
            {
                return;
            }

            var result = PrismMessageBox.AskUserConfirmation(Properties.Properties.Warning, string.Format(Properties.Properties.ReallyDeleteCustomRule, name));

            if (!result)
            {
                return;
            }

            SetupWrapper.SelectedCustomValidation = string.Empty;
            DeleteCustomValidation(validation.Name);
        }

        private void OnImport(ImportInformation? importInformation)
        {
            // A null parameter or a cancelled file dialog ends the import without reading any
            // file.
            if (importInformation == null)
            {
                return;
            }

            var result = OpenFileDialogService.ShowDialog();

            if (!result)
            {
                return;
            }

            // ReadToEnd finishes before each async import method reaches its first await, so
            // disposing the reader at the end of the block does not cut the read short.
            using (var streamReader = new StreamReader(OpenFileDialogService.GetFullFileName()))
            {
                // Only the two listed kinds are handled; any other value opens and reads nothing
                // and sends nothing.
                switch (importInformation)
                {
                    case ImportInformation.CustomSetup:
                        ImportCustomSetup(streamReader.ReadToEnd());
                        break;

                    case ImportInformation.CustomVerification:
                        ImportCustomVerification(streamReader.ReadToEnd());
                        break;
                }
            }
        }

        private void OnTreeSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Stored without checking the selection type, so a non-competition selection may store
            // null and disable import.
            _competitionDto = args.SelectedCompetition;
        }

        private void SetupWrapperOnCustomSetupNameChanged(object sender, ChangeSetupNameEventArgs args)
        {
            GetCustomSetupXml(args.Name);
        }

        private void SetupWrapperOnCustomValidationNameChanged(object sender, ChangeValidationNameEventArgs args)
        {
            GetCustomValidationXml(args.Name);
        }

        private void SetupWrapperOnDirtyChanged(object sender, EventArgs args)
        {
            // Publishes true on every DirtyChanged raise; the arguments carry no dirty state to
            // check.
            _eventAggregator.GetEvent<EnableEditMode>().Publish(true);
        }

        private void ShowMessageBox()
        {
            // Fixed notice text shown only after a successful import and list refresh.
            PrismMessageBox.ShowUserNotification("Import", "Successfully imported.", null);
        }

        #endregion private methods
    }
}
