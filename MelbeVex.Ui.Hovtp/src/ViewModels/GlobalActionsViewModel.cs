/*
 * Toolbar view model whose Save, Cancel and New commands publish a GlobalActionsSettings event,
 * and which keeps an ODF environment state in sync with a SignalR hub. Save and Cancel are enabled
 * only after an EnableEditMode event sets the flag; New is always enabled. Navigating to the view
 * subscribes to EnableEditMode and to its own PropertyChanged, then reads the state from the hub.
 * Navigating away removes both subscriptions. Each EnvironmentState assignment publishes
 * HovtpStatusChangedEvent and, while subscribed, writes the value back to the hub.
 */
using MelbeVex.Ui.Hovtp.Wrappers;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Infrastructure.ViewModels;
using System.Threading.Tasks;

namespace MelbeVex.Ui.Hovtp.ViewModels
{
    public class GlobalActionsViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private readonly IApplicationWrapper _applicationWrapper;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _odfHub;

        /// <summary>
        /// Written on the UI thread by OnSetEnableMode and read by the Save and Cancel can-execute
        /// checks.
        /// </summary>
        private bool _enableMode;
        private EnvironmentState _environmentState;

        public DelegateCommand CancelCommand { get; set; }

        public EnvironmentState EnvironmentState
        {
            get { return _environmentState; }
            set
            {
                _environmentState = value;
                RaisePropertyChanged(nameof(EnvironmentState));

                // Published on every assignment, even when the value has not changed.
                _eventAggregator.GetEvent<HovtpStatusChangedEvent>().Publish(true);
            }
        }

        public DelegateCommand NewCommand { get; set; }
        public IRegionManager RegionManager { get; set; }

        public DelegateCommand SaveCommand { get; set; }

        public GlobalActionsViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory, IApplicationWrapper applicationWrapper)
        {
            _eventAggregator = eventAggregator;
            _applicationWrapper = applicationWrapper;
            _odfHub = serviceFactory.GetOdfHub();

            SaveCommand = new DelegateCommand(() =>
                    {
                        eventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Save);
                    }, () => _enableMode);
            CancelCommand = new DelegateCommand(() =>
            {
                eventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Cancel);
            }, () => _enableMode);
            NewCommand = new DelegateCommand(() =>
            {
                eventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.New);
            }, () => true);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<EnableEditMode>().Unsubscribe(OnSetEnableMode);
            // After this, EnvironmentState changes are no longer written to the hub.
            PropertyChanged -= OnRaisePropertyChanged;
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<EnableEditMode>().Subscribe(OnSetEnableMode);
            // The handler is attached before the read, so the value set by GetOdfEnvironment
            // reaches SetOdfEnvironment.
            PropertyChanged += OnRaisePropertyChanged;

            await GetOdfEnvironment();
        }

        private async Task GetOdfEnvironment()
        {
            var request = new GetEnvironmentStateRequest();
            // The hub method names here and in SetOdfEnvironment are passed as strings and must
            // match the server's methods.
            var response = await _odfHub.Invoke<GetEnvironmentStateResponse>("GetEnvironmentState", request);
            // Users who are not in ODF user mode are always forced into test mode (T), whatever the
            // server reports; this assignment is also sent back through SetEnvironmentState.
            EnvironmentState = PermissionProvider.UserMode == UserModeDto.OdfUser
                ? response.OdfEnviromentState
                : EnvironmentState.T;
        }

        private void OnRaisePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(EnvironmentState)))
            {
                SetOdfEnvironment(EnvironmentState);
            }
        }

        private async void OnSetEnableMode(bool mode)
        {
            // The flag update and the can-execute refresh run on the UI thread, because bound
            // controls re-query CanExecute when the event is raised.
            await _applicationWrapper.InvokeToMainThreadAsync(() =>
            {
                _enableMode = mode;
                SaveCommand.RaiseCanExecuteChanged();
                CancelCommand.RaiseCanExecuteChanged();
            });
        }

        private async void SetOdfEnvironment(EnvironmentState environmentState)
        {
            var request = new SetEnviromentStateRequest
            {
                EnvironmentState = environmentState
            };

            // The response is awaited but not read; callers of this async void method get no
            // result.
            await _odfHub.Invoke<SetEnviromentStateResponse>("SetEnvironmentState", request);
        }
    }
}
