/*
 * Edits the address and port of the main/backup connection, read from and written to the backup
 * configuration SignalR hub. On navigation it subscribes to the shared GlobalActionsSettings event
 * and loads the current values, and Mapper copies the response's connection information onto this
 * view model. Save and Reconnect send the current values through the reverse map, any other global
 * action reloads them, and each completed load or save ends by leaving edit mode. Global actions
 * are ignored unless edit mode is on.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Regions;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.MainBackup;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.MainBackup
{
    public class MainBackupSettingViewModel : EditModeViewModelBase, INavigationAware
    {
        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                // Notification uses the literal property name, so renaming the property means
                // changing this string as well.
                RaisePropertyChanged("Address");
            }
        }

        public string Port
        {
            get => _port;
            set
            {
                _port = value;
                RaisePropertyChanged("Port");
            }
        }

        /// <summary>
        /// Obtained once from the service factory and used for every load and save.
        /// </summary>
        private readonly IHubProxy _mainBackupHub;

        public MainBackupSettingViewModel(IServiceFactory serviceFactory)
        {
            _mainBackupHub = serviceFactory.GetBackupConfigurationHub();
            // Reconnect has no can-execute condition, so it saves the current values even outside
            // edit mode, unlike the global Save action.
            Reconnect = new DelegateCommand(ProcessReconnect);
        }

        #region INavigationAware

        /// <summary>
        /// Called to determine if this instance can handle the navigation request.
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Called when the implementer is being navigated away from.
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(ActionCalled);
        }

        /// <summary>
        /// Called when the implementer has been navigated to.
        /// </summary>
        /// <param name="navigationContext"></param>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(ActionCalled);
            // The subscription is made before the load is awaited, so a global action can arrive
            // while the first load is still pending.
            await LoadMainBackupSettings();
        }

        #endregion

        #region Fields

        private string _address;

        private string _port;

        #endregion

        #region Commands

        public ICommand Reconnect { get; }

        #endregion

        #region Action Handling

        private async void ActionCalled(ActionType obj)
        {
            // Edit mode is tracked in the base class; with it off, Save, Cancel and any other
            // action do nothing here.
            if (!IsEditMode)
            {
                return;
            }

            switch (obj)
            {
                case ActionType.Save:
                    await SaveMainBackupSettings();
                    break;
                // Cancel and every other action type end up here, discarding edits by overwriting
                // them with the stored values.
                default:
                    await LoadMainBackupSettings();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Loading main system backup settings
        /// </summary>
        /// <returns></returns>
        private async Task LoadMainBackupSettings()
        {
            var request = new GetMainBackupSettingRequest();
            var response = await _mainBackupHub.Invoke<GetMainBackupSettingResponse>("GetMainBackupSetting", request);
            var connectionInformation = response.ConnectionInformation;

            // Mapping onto an existing destination fills this instance in place, so the property
            // setters raise change notification for the bound view.
            Mapper.Map(connectionInformation, this);

            // Leaves edit mode once the stored values have replaced whatever was shown.
            HandleDisableEditMode();
        }

        /// <summary>
        /// Processes the reconnect request
        /// </summary>
        private async void ProcessReconnect()
        {
            await SaveMainBackupSettings();
        }

        /// <summary>
        /// Save main system settings
        /// </summary>
        /// <returns></returns>
        private async Task SaveMainBackupSettings()
        {
            // Builds the outgoing connection information from this instance's current values
            // through the reverse map.
            var clientConnectionInformation = Mapper.Map<ClientConnectionInformation>(this);

            var request = new SaveMainBackupSettingsRequest()
            {
                ConnectionInformation = clientConnectionInformation
            };

            // The response content is not inspected; if Invoke throws, HandleDisableEditMode below
            // is not reached and edit mode stays on.
            await _mainBackupHub.Invoke<SaveMainBackupSettingsResponse>("SaveMainBackupSetting", request);

            HandleDisableEditMode();
        }
    }
}
