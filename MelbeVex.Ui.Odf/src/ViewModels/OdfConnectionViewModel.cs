/*
 * Edits the ODF connection settings held by the ODF hub (primary and backup address and port, live
 * message interval), plus a download folder that is stored locally through OdfExportSettings. When
 * the view is navigated to, it subscribes to the global settings action event, maps the hub's
 * settings onto itself with AutoMapper, reads the folder, and leaves edit mode. When the view is
 * navigated away from, it unsubscribes. Every setter except IsEditMode enters edit mode and
 * publishes EnableEditMode, so a load turns edit mode on and then switches it off at the end.
 * While in edit mode, a Save action pushes the values to the hub and writes the folder, and any
 * other action reloads them.
 */
using AutoMapper;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Odf.Helper;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Odf;
using ServiceContracts.SignalR;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfConnectionViewModel : ViewModelBase, INavigationAware
    {
        private readonly IHubProxy _odfHub;
        private string _connectionAddress;
        private string _connectionBackupAddress;
        private string _connectionBackupPort;
        private string _connectionPort;
        private string _downloadFolder;
        private bool _isEditMode;
        private double? _liveMessageInterval;

        /// <summary>
        /// Builds the commands and takes the ODF hub from the factory. The parameterless
        /// constructor below leaves the hub and all three commands null.
        /// </summary>
        public OdfConnectionViewModel(IServiceFactory factory)
        {
            _odfHub = factory.GetOdfHub();

            EnableEditMode = new DelegateCommand(HandleEnableEditMode);
            SelectFolderCommand = new DelegateCommand(ProcessFolderSelection);
            Reconnect = new DelegateCommand(ProcessReconnect);
        }

        public OdfConnectionViewModel()
        {
        }

        public string ConnectionAddress
        {
            get => _connectionAddress;
            set
            {
                _connectionAddress = value;
                RaisePropertyChanged();
                // Mapped loads and real edits both come through here. Because HandleEnableEditMode
                // returns early once IsEditMode is true, only the first change publishes the
                // event.
                HandleEnableEditMode();
            }
        }

        public string ConnectionBackupAddress
        {
            get => _connectionBackupAddress;
            set
            {
                _connectionBackupAddress = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public string ConnectionBackupPort
        {
            get => _connectionBackupPort;
            set
            {
                _connectionBackupPort = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public string ConnectionPort
        {
            get => _connectionPort;
            set
            {
                _connectionPort = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public string DownloadFolder
        {
            get => _downloadFolder;
            set
            {
                _downloadFolder = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public DelegateCommand EnableEditMode { get; }
        /// <summary>
        /// EventAggregator, OdfExportSettings and PermissionProvider are assigned from outside.
        /// EventAggregator and OdfExportSettings must be set before OnNavigatedTo, which uses them
        /// at once.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Resolved again on each access through GetService. It is virtual, so a derived class can
        /// supply another service.
        /// </summary>
        protected virtual IFolderBrowserDialogService FolderBrowserDialogService => GetService<IFolderBrowserDialogService>();

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                _isEditMode = value;
                RaisePropertyChanged();
            }
        }

        public double? LiveMessageInterval
        {
            get => _liveMessageInterval;
            set
            {
                _liveMessageInterval = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public IOdfExportSettings OdfExportSettings { get; set; }
        public IPermissionProvider PermissionProvider { get; set; }
        public ICommand Reconnect { get; }
        public ICommand SelectFolderCommand { get; }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(ActionCalled);
        }

        /// <summary>
        /// Subscribing before loading means a Save or Cancel action can arrive while the load is
        /// still awaited. It is async void, so the navigation caller does not wait for the load.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(ActionCalled);

            await LoadSettings();

            HandleDisableEditMode();
        }

        public void ProcessFolderSelection()
        {
            FolderBrowserDialogService.StartPath = DownloadFolder;
            // If the dialog is cancelled, the old path is assigned back to the property. The
            // setter still runs, so even a cancelled selection turns edit mode on.
            DownloadFolder = FolderBrowserDialogService.ShowDialog() ? FolderBrowserDialogService.ResultPath : DownloadFolder;
        }

        protected virtual void HandleDisableEditMode()
        {
            IsEditMode = false;
            // Publishes the new false value so other parts of the UI learn that editing ended.
            EventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
            // Forces WPF to re-query every command's CanExecute on the UI thread. If no WPF
            // Application is running, the null-conditional calls skip this step.
            Application.Current?.Dispatcher?.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        protected virtual void HandleEnableEditMode()
        {
            // Without this guard, every keystroke in a bound field would publish EnableEditMode
            // again. With it, the event fires only on the false-to-true transition.
            if (IsEditMode)
            {
                return;
            }
            IsEditMode = true;
            EventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }

        private async void ActionCalled(ActionType obj)
        {
            // Global actions are ignored unless some field changed since the last load or save.
            if (!IsEditMode)
            {
                return;
            }

            // Only ActionType.Save saves. Every other value reloads from the hub and throws the
            // unsaved edits away.
            if (obj == ActionType.Save)
            {
                await SaveOdfSettings();
            }
            else
            {
                await LoadSettings();
            }
        }

        private async Task LoadSettings()
        {
            // AutoMapper copies the response's matching members onto this instance through the
            // property setters. That is why a load turns edit mode on until HandleDisableEditMode
            // below turns it off.
            var output = await _odfHub.Invoke<OdfConnectionResponse>("GetOdfConnectionSettings", new Request());
            Mapper.Map(output, this);

            // The download folder is not part of the hub response. It comes from the locally
            // stored client settings.
            var c = OdfExportSettings.ReadOdfClientSettings();

            DownloadFolder = c.OdfClientExportPath;

            HandleDisableEditMode();
        }

        /// <summary>
        /// Reconnect only saves the current values to the hub. It is async void, so the command
        /// does not wait for the result.
        /// </summary>
        private async void ProcessReconnect()
        {
            await SaveOdfSettings();
        }

        private async Task SaveOdfSettings()
        {
            // A null interval, for example an empty field, is sent as 0.
            var input = new OdfConnectionRequest
            {
                Connection = new ClientConnectionInformation
                {
                    Port = ConnectionPort,
                    Address = ConnectionAddress,
                },
                ConnectionBackup = new ClientConnectionInformation
                {
                    Port = ConnectionBackupPort,
                    Address = ConnectionBackupAddress,
                },
                LiveMessageInterval = LiveMessageInterval ?? 0
            };

            var output = await _odfHub.Invoke<OdfConnectionResponse>("SaveOdfConnectionSettings", input);

            // The hub's reply is mapped back, so the fields show what the server returned rather
            // than what was typed.
            Mapper.Map(output, this);

            // The folder is written only after the hub call returns. If the call throws, the
            // folder is not saved and edit mode stays on.
            OdfExportSettings.WriteOdfClientSettings(new OdfClientOutput { OdfClientExportPath = DownloadFolder });

            HandleDisableEditMode();
        }
    }
}
