/*
 * Loads and saves the navigation position setting through the settings hub. On navigation it
 * subscribes to the global Save/Cancel actions and then loads the current value. Every Position
 * assignment enters edit mode, including the one made by loading, so loading leaves edit mode
 * right afterwards. Save and Cancel act only in edit mode: Save stores the value and announces it
 * through UiSettingsSavedEvent, and Cancel reloads it.
 */
using System.Threading.Tasks;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Regions;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.UserInterface
{
    public class UserInterfaceSettingViewModel : EditModeViewModelBase, INavigationAware
    {
        private readonly IHubProxy _settingsHub;
        private ServiceContracts.Settings.NavigationPosition _position;

        #region Constructors

        public UserInterfaceSettingViewModel (IServiceFactory serviceFactory)
        {
            _settingsHub = serviceFactory.GetSettingsHub ();
        }

        #endregion

        #region Melbevex

        public bool IsNavigationTarget (NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom (NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings> ().Unsubscribe (ActionCalled);
        }

        public async void OnNavigatedTo (NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings> ().Subscribe (ActionCalled);
            await LoadUiSettings ();
        }

        #endregion

        #region Properties

        public ServiceContracts.Settings.NavigationPosition Position
        {
            get { return _position; }
            set
            {
                _position = value;
                RaisePropertyChanged (nameof (Position));
                // This also runs when LoadUiSettings assigns the server value, which is why
                // loading leaves edit mode afterwards.
                HandleEnableEditMode ();
            }
        }

        #endregion

        #region Internals

        /// <summary>
        /// Any action other than Save, such as Cancel, reloads the server value and drops the local
        /// change.
        /// </summary>
        private async void ActionCalled (ActionType obj)
        {
            if (!IsEditMode)
            {
                return;
            }

            if (obj == ActionType.Save)
            {
                await SaveUiSettings ();
            }
            else
            {
                await LoadUiSettings ();
            }
        }

        private async Task LoadUiSettings ()
        {
            var request = new UiSettingsRequest ();
            var response = await _settingsHub.Invoke<UiSettingsResponse> ("GetUiSettings", request);
            Position = response.NavigationPosition;
            // Must come after the Position assignment, which would otherwise leave the page in
            // edit mode.
            HandleDisableEditMode ();
        }

        private async Task SaveUiSettings ()
        {
            var request = new UiSettingsRequest
            {
                NavigationPosition = Position
            };

            // The response is awaited but its contents are not used.
            await _settingsHub.Invoke<UiSettingsResponse> ("SaveUiSettings", request);
            // Published only after the hub call completes, so listeners can rely on the new
            // position being stored.
            EventAggregator.GetEvent<UiSettingsSavedEvent> ().Publish (true);
            HandleDisableEditMode ();
        }

        #endregion
    }
}
