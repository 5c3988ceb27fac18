/*
 * Shows and toggles the backend test mode through the settings hub. The current value is fetched
 * with GetTestMode on each navigation, and toggling sends SetTestMode with the negated value.
 * Apart from that fetch, IsTestMode changes only through the hub's SetTestMode push, not through
 * the toggle's own reply. Because the region member is not kept alive, Prism removes the view from
 * its region when it is navigated away from.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Regions;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.Connections
{
    [RegionMemberLifetime(KeepAlive = false)]
    public class TestModeViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private readonly IHubProxy _settingsHubProxy;
        private bool _isTestMode;

        public ICommand CmdSetTestMode { get; }

        public bool IsTestMode
        {
            set
            {
                _isTestMode = value;
                RaisePropertyChanged(nameof(IsTestMode));
            }
            get { return _isTestMode; }
        }

        public TestModeViewModel(IServiceFactory factory)
        {
            CmdSetTestMode = new DelegateCommand(OnSetTestMode);
            _settingsHubProxy = factory.GetSettingsHub();
            // Registered once per instance; this push is what updates IsTestMode after a toggle.
            _settingsHubProxy.On<TestModeStatus>("SetTestMode", OnTestModeChanged);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// The method is async void, so navigation does not wait; IsTestMode is set when the reply
        /// arrives.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                var response = await _settingsHubProxy.Invoke<TestModeResponse>("GetTestMode", new TestModeRequest());
                IsTestMode = response.IsTestMode;
            }
            catch
            {
                // Keep the current value when the hub cannot be reached.
            }
        }

        private async void OnSetTestMode()
        {
            try
            {
                // The reply is discarded; the displayed value flips only when the hub pushes
                // TestModeStatus back.
                await _settingsHubProxy.Invoke<TestModeResponse>("SetTestMode", new TestModeRequest()
                {
                    IsTestMode = !IsTestMode
                });
            }
            catch
            {
                // Keep the current value when the hub cannot be reached.
            }
        }

        private void OnTestModeChanged(TestModeStatus status)
        {
            IsTestMode = status.IsTestMode;
        }
    }
}
