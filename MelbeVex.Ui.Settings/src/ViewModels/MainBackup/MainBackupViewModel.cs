using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.Permissions;
using ServiceContracts.MainBackup;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.MainBackup
{
    /// <summary>
    /// Shows and toggles whether this client's server is the main or the backup.
    /// </summary>
    public class MainBackupViewModel : ViewModelBase
    {
        public AutoCanExecuteCommand BackupChanged { get; set; }

        public bool IsMain
        {
            get => GetProperty(() => IsMain);
            set
            {
                SetProperty(() => IsMain, value);
            }
        }


        public IPermissionProvider PermissionProvider { get; set; }

        private readonly IHubProxy _mainBackupHub;

        /// <summary>
        /// The parameterless path has no hub; invoking the command then fails.
        /// </summary>
        public MainBackupViewModel()
        {
            BackupChanged = new AutoCanExecuteCommand(SendBackupChanged);
        }

        public MainBackupViewModel(IServiceFactory factory, ILiveHandler liveHandler)
            :this()
        {
            _mainBackupHub = factory.GetBackupConfigurationHub();
            // The server pushes state changes under "MainBackup", which keeps IsMain current on
            // every client.
            liveHandler.On<GetBackupStateResponse>("MainBackup", MainBackupChanged);
            // A push sent before this view model existed is missed, so the current state is read once.
            LoadBackupState();
        }

        private async void LoadBackupState()
        {
            try
            {
                MainBackupChanged(await _mainBackupHub.Invoke<GetBackupStateResponse>("GetBackupState", new GetBackupStateRequest()));
            }
            catch
            {
                // Keep the current value when the hub cannot be reached; the next push sets it.
            }
        }

        private void MainBackupChanged(GetBackupStateResponse getBackupStateResponse)
        {
            IsMain = getBackupStateResponse.IsMain;
        }

        /// <summary>
        /// Sending the new state to the other service instances so they all known the current state
        /// </summary>
        /// <returns></returns>
        private async Task SaveBackupState()
        {
            // Asks for the opposite of the current state; IsMain itself changes only when the
            // server pushes the new state back.
            var request = new SaveBackupStateRequest() { IsMain = !IsMain, };
            await _mainBackupHub.Invoke<SaveBackupStateResponse>("SaveBackupState", request);
        }

        private async void SendBackupChanged()
        {
            try
            {
                await SaveBackupState();
            }
            catch
            {
                // Keep the current value when the hub cannot be reached.
            }
        }
    }
}
