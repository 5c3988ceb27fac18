/*
 * Shows and edits the primary and backup Welvitor connection addresses and ports held by the
 * broadcast service. Values are loaded from the service on navigation and copied onto the
 * properties through AutoMapper. While the view is shown it listens for GlobalActionsSettings. In
 * edit mode, a Save action sends the four fields and displays the service's reply, and any other
 * action reloads the stored values, discarding edits. Both paths end by leaving edit mode.
 * EventAggregator, IsEditMode and HandleDisableEditMode come from EditModeViewModelBase.
 */
using System.Threading.Tasks;
using AutoMapper;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Welvitor;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Welvitor.ViewModels
{
    public class WelvitorConnectionViewModel : EditModeViewModelBase, INavigationAware
    {
        private readonly IHubProxy _olympicBroadcastServiceHubProxy;
        /// <summary>
        /// Ports are kept as strings and passed to the service unchanged; nothing here parses them
        /// or checks their range.
        /// </summary>
        private string _connectionAddress;
        private string _connectionBackupAddress;
        private string _connectionBackupPort;
        private string _connectionPort;

        public string ConnectionAddress
        {
            get => _connectionAddress;
            set => SetProperty(ref _connectionAddress, value, nameof(ConnectionAddress));
        }

        public string ConnectionBackupAddress
        {
            get => _connectionBackupAddress;
            set => SetProperty(ref _connectionBackupAddress, value, nameof(ConnectionBackupAddress));
        }

        public string ConnectionBackupPort
        {
            get => _connectionBackupPort;
            set => SetProperty(ref _connectionBackupPort, value, nameof(ConnectionBackupPort));
        }

        public string ConnectionPort
        {
            get => _connectionPort;
            set => SetProperty(ref _connectionPort, value, nameof(ConnectionPort));
        }

        #region Constructors

        public WelvitorConnectionViewModel(IServiceFactory factory) => _olympicBroadcastServiceHubProxy = factory.GetOlympicBroadcastServiceHub();

        public WelvitorConnectionViewModel()
        {
        }

        #endregion Constructors

        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        public void OnNavigatedFrom(NavigationContext navigationContext) => EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(ActionCalled);

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(ActionCalled);
            await LoadSettings();
        }

        private async void ActionCalled(ActionType obj)
        {
            // Global actions reach every settings page, so this page reacts only when the user has
            // been editing it.
            if (!IsEditMode)
                return;

            if (obj == ActionType.Save)
                await SaveWelvitorSettings();
            else
                await LoadSettings();
        }

        private async Task LoadSettings()
        {
            var response = await _olympicBroadcastServiceHubProxy.Invoke<WelvitorConnectionResponse>("GetWelvitorConnectionSettings", new Request());
            // Copies the service's reply onto this view model through the profile in
            // WelvitorAutoMapperConfiguration, so displayed values are what the service holds.
            Mapper.Map(response, this);
            HandleDisableEditMode();
        }

        private async Task SaveWelvitorSettings()
        {
            // The primary and backup connections are sent together, and empty or null fields are
            // sent as they are.
            var request = new WelvitorConnectionRequest
            {
                Connection = new ServiceContracts.ExpertLegacy.ClientConnectionInformation
                {
                    Port = ConnectionPort,
                    Address = ConnectionAddress
                },
                ConnectionBackup = new ServiceContracts.ExpertLegacy.ClientConnectionInformation
                {
                    Port = ConnectionBackupPort,
                    Address = ConnectionBackupAddress
                }
            };
            var response = await _olympicBroadcastServiceHubProxy.Invoke<WelvitorConnectionResponse>("SaveWelvitorConnectionSettings", request);
            // The save reply is mapped instead of keeping the typed values, so the page shows what
            // the service returned.
            Mapper.Map(response, this);
            HandleDisableEditMode();
        }
    }
}
