/*
 * Edits the OSIS main and backup connection endpoints through a hub proxy. Navigating to the view
 * subscribes to the global settings action event and loads the current settings, and navigating
 * away unsubscribes. In edit mode, a Save action sends the four properties back and any other
 * action reloads the server values, discarding edits. Both paths then leave edit mode.
 */
using System.Threading.Tasks;
using AutoMapper;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts;
using ServiceContracts.Osis;
using ServiceContracts.SignalR;
using Prism.Regions;

namespace MelbeVex.Ui.Osis.ViewModels
{
    public class OsisMainViewModel : EditModeViewModelBase, INavigationAware
    {
        private readonly IHubProxy _osisHub;

        private string _backupAddress;
        private string _backupPort;
        private string _mainAddress;
        private string _mainPort;

        public string BackupAddress
        {
            get { return _backupAddress; }
            set
            {
                _backupAddress = value;
                RaisePropertyChanged(nameof(BackupAddress));
            }
        }

        public string BackupPort
        {
            get { return _backupPort; }
            set
            {
                _backupPort = value;
                RaisePropertyChanged(nameof(BackupPort));
            }
        }

        public string MainAddress
        {
            get { return _mainAddress; }
            set
            {
                _mainAddress = value;
                RaisePropertyChanged(nameof(MainAddress));
            }
        }

        public string MainPort
        {
            get { return _mainPort; }
            set
            {
                _mainPort = value;
                RaisePropertyChanged(nameof(MainPort));
            }
        }

        public OsisMainViewModel(IServiceFactory factory)
        {
            _osisHub = factory.GetOsisHub();
        }

        /// <summary>
        /// Leaves the hub unset; only the factory constructor supplies it.
        /// </summary>
        public OsisMainViewModel()
        {
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(ActionCalled);
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnNavigatedFrom keeps repeated visits from adding
        /// extra handlers.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(ActionCalled);
            await LoadOsisSettings();
        }

        private async void ActionCalled(ActionType settingsAction)
        {
            // Actions raised while not editing are ignored entirely.
            if (!IsEditMode)
            {
                return;
            }

            if (settingsAction == ActionType.Save)
            {
                await SaveOsisSettings();
                return;
            }

            await LoadOsisSettings();
        }

        private async Task LoadOsisSettings()
        {
            // The hub method names must match the server's names exactly.
            var result = (await _osisHub.Invoke<OsisConnectionSettingsResponse>("GetOsisConnectionSettings", new Request()));
            // Maps into this existing instance, so the property setters raise PropertyChanged for
            // the bound view.
            Mapper.Map(result, this);
            HandleDisableEditMode();
        }

        private async Task SaveOsisSettings()
        {
            var saveRequest = Mapper.Map<SaveOsisConnectionSettingsRequest>(this);
            // The returned response is not used, so the view keeps the values the user entered.
            await _osisHub.Invoke<OsisConnectionSettingsResponse>("SaveOsisConnectionSettings", saveRequest);
            HandleDisableEditMode();
        }
    }
}
