/*
 * Edits the main and backup client connection settings that the expert hub stores, on a settings
 * page driven by edit mode. On navigation it first asks the settings hub whether legacy mode is on
 * and hides the page if it is. Only after that answer does it subscribe to the global Save/Cancel
 * actions and fetch the current settings. Save and Cancel do nothing outside edit mode: Save sends
 * both objects back, Cancel reloads them, and each leaves edit mode once the hub call completes.
 * Navigating away unsubscribes, so a page that is not shown never reacts to the toolbar.
 */
using System.Windows;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.Expert
{
    public class ExpertSettingsViewModel : EditModeViewModelBase, INavigationAware
    {
        #region Members

        private readonly IHubProxy _expertHub;
        private readonly IHubProxy _settingsHub;
        /// <summary>
        /// Bound copies of the connection settings, replaced wholesale on every load rather than
        /// edited field by field.
        /// </summary>
        private ClientConnectionInformation _backup;

        private bool _isVisible;
        private ClientConnectionInformation _main;

        #endregion

        #region Constructors

        public ExpertSettingsViewModel (IServiceFactory factory)
        {
            _settingsHub = factory.GetSettingsHub ();
            _expertHub = factory.GetExpertLegacyHub ();
        }

        #endregion

        #region Properties

        public ClientConnectionInformation Backup
        {
            get { return _backup; }
            set { SetProperty (ref _backup, value); }
        }

        public bool IsBackupConnectionEnabled
        {
            get
            {
                // The contracts know no super-user mode, so every user needs the ExpertBackup
                // permission.
                return PermissionProvider.Permissions[PermissionForFeatureDto.ExpertBackup];
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged even when the value is unchanged.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                RaisePropertyChanged (nameof (IsVisible));
            }
        }

        public ClientConnectionInformation Main
        {
            get { return _main; }
            set { SetProperty (ref _main, value); }
        }

        public IRegionManager RegionManager { get; set; }

        #endregion

        #region Overrides

        public bool IsNavigationTarget (NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom (NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings> ().Unsubscribe (ActionCalled);
        }

        /// <summary>
        /// The legacy-mode query is awaited before subscribing, so Save/Cancel published while that
        /// call is pending are not received.
        /// </summary>
        public async void OnNavigatedTo (NavigationContext navigationContext)
        {
            var isLegacyModeResponse = await _settingsHub.Invoke<LegacyModeResponse> ("GetLegacyMode", new LegacyModeRequest ());
            // Legacy mode true hides the page, false shows it.
            IsVisible = !isLegacyModeResponse.IsLegacyMode;

            EventAggregator.GetEvent<GlobalActionsSettings> ().Subscribe (ActionCalled);
            LoadSettingsFromServer ();
        }

        #endregion

        #region Internals

        /// <summary>
        /// Any action other than Save, such as Cancel, discards local edits by reloading from the
        /// server.
        /// </summary>
        private void ActionCalled (ActionType actionType)
        {
            if (!IsEditMode)
            {
                return;
            }

            if (actionType == ActionType.Save)
            {
                SaveSettings ();
            }
            else
            {
                LoadSettingsFromServer ();
            }
        }

        /// <summary>
        /// Not awaited by its callers, so OnNavigatedTo and ActionCalled return before the settings
        /// arrive.
        /// </summary>
        private async void LoadSettingsFromServer ()
        {
            var request = new Request ();
            var response = await _expertHub.Invoke<ExpertConnectionSettingsResponse> ("GetExpertConnectionSettings", request);
            Main = response.Main;
            Backup = response.Backup;

            // Missing settings become empty instances, so bindings and a later save always have
            // objects to work with.
            if (Main == null) Main = new ClientConnectionInformation ();

            if (Backup == null) Backup = new ClientConnectionInformation ();

            // Leaving edit mode here also undoes any edit mode raised while Main and Backup were
            // being assigned.
            HandleDisableEditMode ();
        }

        private async void SaveSettings ()
        {
            var request = new SaveExpertConnectionSettingsRequest
            {
                Main = Main,
                Backup = Backup
            };

            // If the hub call throws, HandleDisableEditMode is not reached and the page stays in
            // edit mode.
            await _expertHub.Invoke ("SaveExpertConnectionSettings", request);
            HandleDisableEditMode ();
        }

        #endregion
    }
}
