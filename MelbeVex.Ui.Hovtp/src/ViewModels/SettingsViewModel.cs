/*
 * Backs the Hovtp settings screen. A background task loads the saved connection settings from the
 * server hub and shows each one as an item view model. The user adds, saves or cancels through the
 * global action bar and removes entries from the items themselves. Switching an entry's
 * UseConnection flag connects or disconnects that one client. Two lists are kept: SettingDtoList
 * holds the editable items on screen, and _backendSettingDtoList holds the last list the server
 * returned, which Cancel restores and the connect path checks first. Connection states arrive both
 * as pushed messages and by polling every entry, and each state write is marshalled to the main
 * thread.
 */
using AutoMapper;
using MelbeVex.Ui.Hovtp.Factories;
using MelbeVex.Ui.Hovtp.Properties;
using MelbeVex.Ui.Hovtp.Wrappers;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Hovtp;
using ServiceContracts.Hovtp.Models;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace MelbeVex.Ui.Hovtp.ViewModels
{
    public class SettingsViewModel : EditModeViewModelBase, INavigationAware
    {
        #region Fields
        private const int FEATURE_HOVTP = 10;
        private const int FEDERATION_HOVTP = 1;
        private readonly IApplicationWrapper _applicationWrapper;
        private readonly IHovtpHubWrapper _hovtpHubWrapper;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Null until the first load finishes. UpdateClientSetting reads it without a null check.
        /// </summary>
        private IList<SettingDto> _backendSettingDtoList;
        /// <summary>
        /// Backing store for SettingDtoList. RefreshConnectionStatesAsync reads this field directly
        /// instead of the property.
        /// </summary>
        private ObservableCollection<ICurrentSettingViewModel> _settingDtoList;
        #endregion

        #region Properties
        /// <summary>
        /// AddNewSetting and OnRemoveThisConnection call this factory without a null check, so it
        /// must be assigned before any entry is loaded, added or removed.
        /// </summary>
        public ICurrentSettingFactory CurrentSettingFactory { get; set; }

        /// <summary>
        /// OnNavigatedFrom uses this property to remove the global actions, while OnNavigatedTo
        /// uses the _regionManager field passed to the constructor.
        /// </summary>
        public IRegionManager RegionManager { get; set; }

        public ObservableCollection<ICurrentSettingViewModel> SettingDtoList
        {
            get => _settingDtoList;
            set
            {
                _settingDtoList = value;
                // Raising the change by name lets bindings pick up a replaced collection. Adds and
                // removes within the collection are reported by ObservableCollection itself.
                RaisePropertyChanged("SettingDtoList");
            }
        }
        #endregion

        #region ctor

        public SettingsViewModel(IRegionManager regionManager, IHovtpHubWrapper hovtpHubWrapper, IEventAggregator eventAggregator, IApplicationWrapper applicationWrapper)
        {
            _regionManager = regionManager;
            _hovtpHubWrapper = hovtpHubWrapper;
            _applicationWrapper = applicationWrapper;
            // Pushed ConnectionStateDto messages from the hub are routed to
            // OnUpdateConnectionsState.
            _hovtpHubWrapper.OnWrapped<ConnectionStateDto>(OnUpdateConnectionsState);

            SettingDtoList = new ObservableCollection<ICurrentSettingViewModel>();

            EventAggregator = eventAggregator;

            // InitLoading is async void and runs on a separate task, so the constructor returns at
            // once. The list fills later through UpdateSettings on the main thread.
            Task.Factory.StartNew(InitLoading);
        }
        #endregion

        #region Navigation methods - INavigationAware Implementation
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Removes the handler added in OnNavigatedTo, so action-bar clicks reach this view
            // model only while its view is shown.
            EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(HandleControlMenu);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each time the view is entered, the action bar is shown, its events are subscribed,
            // and every entry's connection state is polled again.
            _regionManager.RequestNavigate("GlobalActionsRegion", "GlobalActionsView");
            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(HandleControlMenu);

            await RefreshConnectionStatesAsync();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Löser ut då man klickar på våra Action knappar.
        /// </summary>
        /// <param name="actionType">Det är enum som har knappar.</param>
        private void HandleControlMenu(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.Save:
                    SaveHovtpSettingsToBackend();
                    break;
                case ActionType.New:
                    // Only basic users are capped. Their limit is 1 entry, or FEATURE_HOVTP (10)
                    // when they hold the Hovtp feature permission. With the permission and 10
                    // entries, the eleventh New is refused.
                    if (PermissionProvider.UserMode == UserModeDto.BasicMode)
                    {
                        var amountSetting = 1;
                        if (PermissionProvider.Permissions[PermissionForFeatureDto.Hovtp])
                        {
                            amountSetting = FEATURE_HOVTP;
                        }
                        // If we have a high number of setting skip adding a new one.
                        if (SettingDtoList.Count >= amountSetting)
                        {
                            MessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Warning, Resources.WarningMultipleConnection, null);
                            return;
                        }
                    }

                    // A new Guid per New lets the duplicate-Id check in AddNewSetting pass.
                    // Entries created in one session never collide.
                    var settingDto = new SettingDto
                    {
                        ConnectionName = "None",
                        IpAddress = "127.0.0.1",
                        Port = "11111",
                        EndPointExtension = "HOVTP",
                        Id = Guid.NewGuid()
                    };
                    // AddNewSetting also publishes EnableEditMode, so a fresh entry leaves the
                    // screen in edit mode until it is saved or cancelled.
                    AddNewSetting(settingDto);
                    break;
                case ActionType.Cancel:
                    CancelChangesHovtpSettings();
                    break;
            }
        }

        private void AddNewSetting(SettingDto settingDto)
        {
            // We always have same ID every new should have new id
            if (SettingDtoList.Any(x => x.Id == settingDto.Id))
            {
                return;
            }

            var vm = CurrentSettingFactory.CreateViewModel(settingDto);
            // Both item events are wired to this view model before the item becomes visible in the
            // list.
            vm.RemoveMeEvent += OnRemoveThisConnection;
            vm.UseConnectionEvent += ChangeConnectionState;
            SettingDtoList.Add(vm);
            // Enable visuel knapp
            EventAggregator.GetEvent<EnableEditMode>().Publish(true);
        }

        private void CancelChangesHovtpSettings()
        {
            // Rebuilds the screen from the last server list. If nothing has loaded yet, that list
            // is null: HandleUpdateSettings returns without touching the entries, and only edit
            // mode is switched off.
            HandleUpdateSettings(_backendSettingDtoList);
            HandleDisableEditMode();
        }

        /// <summary>
        /// Metod för att ansluta/koppla ifrån en socket anslutning.
        /// </summary>
        /// <param name="currentViewModel">Den socket som ska anslutas/kopplas ifrån.</param>
        private async void ChangeConnectionState(ICurrentSettingViewModel currentViewModel)
        {
            // Connecting is allowed only after a load or save, and only when the on-screen count
            // matches the server list. For example, 3 saved entries plus 1 added by New gives 4
            // against 3, so a warning is shown. The user's toggle is then undone, with
            // notification handling off while the flag flips back.
            if (_backendSettingDtoList == null || _backendSettingDtoList.Count != SettingDtoList.Count)
            {
                MessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Warning, Resources.WarningSaveSettingsFirst, null);
                currentViewModel.UnregisterNotifyHandling();
                currentViewModel.UseConnection = !currentViewModel.UseConnection;
                currentViewModel.RegisterNotifyHandling();

                return;
            }

            // Should we connect?
            if (currentViewModel.UseConnection)
            {
                // The request carries the entry's Id and current flags. The hub's reply is mapped
                // into the matching server-list entry, not into the on-screen item.
                var request = new ConnectClientRequest
                {
                    Id = currentViewModel.Id,
                    UseSecureConnectionHttps = currentViewModel.UseSecureConnectionHttps,
                    UseExtendedOdf = currentViewModel.UseExtendedOdf,
                    ClockDisabled = currentViewModel.ClockDisabled,
                    UseConnection = currentViewModel.UseConnection
                };

                // Wait for request to be done.
                UpdateClientSetting(await _hovtpHubWrapper.Invoke<ConnectClientResponse>("ConnectClient", request));
            }
            else
            {
                // Disconnect
                // Create Request
                var request = new DisconnectClientRequest
                {
                    Id = currentViewModel.Id,
                    UseSecureConnectionHttps = currentViewModel.UseSecureConnectionHttps,
                    UseExtendedOdf = currentViewModel.UseExtendedOdf,
                    ClockDisabled = currentViewModel.ClockDisabled,
                    UseConnection = currentViewModel.UseConnection
                };
                // The disconnect reply goes through the same Id lookup in the server list as the
                // connect reply.
                UpdateClientSetting(await _hovtpHubWrapper.Invoke<DisconnectClientResponse>("DisconnectClient", request));
            }
        }

        /// <summary>
        /// Hämtar och mappar upp våra SettingDtoList.
        /// </summary>
        /// <returns>Returnerar en SettingDto.</returns>
        private IList<SettingDto> GetCurrentViewSetting()
        {
            // Each item is cast to CurrentSettingViewModel before mapping. The as-cast yields null
            // for any other ICurrentSettingViewModel implementation.
            return SettingDtoList
                .Select(x => Mapper.Map<SettingDto>(x as CurrentSettingViewModel)).ToList();
        }

        /// <summary>
        /// Hämta från vårat service och uppdatera våra SettingDtoList.
        /// </summary>
        /// <param name="settingDtoList"></param>
        private void HandleUpdateSettings(IList<SettingDto> settingDtoList)
        {
            if (settingDtoList == null)
            {
                return;
            }

            // The entries are cleared and then rebuilt through AddNewSetting, so each one is
            // created by the factory and gets its event handlers attached.
            SettingDtoList.Clear();
            foreach (var setting in settingDtoList)
            {
                AddNewSetting(setting);
            }

            // This must run after the adds: each AddNewSetting published EnableEditMode(true), and
            // this turns edit mode off once the list matches the server again.
            HandleDisableEditMode();
        }

        private async void InitLoading()
        {
            // Polling waits for the load because RefreshConnectionStatesAsync walks the entries
            // that the load has just created.
            await LoadHovtpSettingsFromBackendAsync();
            await RefreshConnectionStatesAsync();
        }

        /// <summary>
        /// Ladda Hovtp settings från backend.
        /// </summary>
        /// <returns></returns>
        private async Task LoadHovtpSettingsFromBackendAsync()
        {
            var response = await _hovtpHubWrapper.Invoke<GetHovtpSettingResponse>("GetHovtpSettings", new GetHovtpSettingRequest());
            // If the response holds no list, UpdateSettings leaves both the screen and the stored
            // server list as they were.
            await UpdateSettings(response.SettingDtoList);
        }

        private void OnRemoveThisConnection(ICurrentSettingViewModel settingViewModel)
        {
            // The item is removed, its remove handler detached and the item handed back to the
            // factory. Edit mode then turns on, since the list now differs from the server's.
            SettingDtoList.Remove(settingViewModel);
            settingViewModel.RemoveMeEvent -= OnRemoveThisConnection;
            CurrentSettingFactory.Dispose(settingViewModel);
            // Enable visuel knapp
            HandleEnableEditMode();
        }

        private async void OnUpdateConnectionsState(ConnectionStateDto obj)
        {
            // Matches the message by Id. Messages for an Id that is not on screen are dropped.
            var currentSettingViewModel = SettingDtoList.FirstOrDefault(x => x.Id.Equals(obj.Id));

            if (currentSettingViewModel == null)
            {
                return;
            }

            // The state is bound to the UI, so it is set on the main thread even when the message
            // arrives on another thread.
            await _applicationWrapper.InvokeToMainThreadAsync(() =>
            {
                currentSettingViewModel.ConnectionState = obj.ConnectionState;
            });
        }

        private async Task RefreshConnectionStatesAsync()
        {
            // Iterates over a copy, because each await lets the main thread change the collection.
            // Modifying a collection during a plain foreach over it would throw.
            foreach (var currentSetting in _settingDtoList.ToList())
            {
                var request = new GetConnectionStateRequest
                {
                    Id = currentSetting.Id
                };

                var response = await _hovtpHubWrapper.Invoke<GetConnectionStateResponse>("GetConnectionState", request);

                // Entries for which the hub returns no state keep the state they already show.
                if (response.ConnectionStateDto != null)
                {
                    OnUpdateConnectionsState(response.ConnectionStateDto);
                }
            }
        }

        /// <summary>
        /// Spara våra Hovtp Settings till backend.
        /// </summary>
        private async void SaveHovtpSettingsToBackend()
        {
            // Sends the on-screen entries. The server's reply then replaces both the screen list
            // and the stored server list.
            var request = new SaveHovtpSettingRequest { SaveSettingDtoList = GetCurrentViewSetting() };
            var response = await _hovtpHubWrapper.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", request);
            await UpdateSettings(response.SaveSettingDtoList);
            HandleDisableEditMode();
        }

        private void UpdateClientSetting(ClientSetting clientSetting)
        {
            // Reads the server list without a null check. The only callers sit behind the check in
            // ChangeConnectionState, which returns early when that list is null.
            var settingDto = _backendSettingDtoList.FirstOrDefault(model => model.Id.Equals(clientSetting.Id));
            if (settingDto == null)
            {
                return;
            }
            // AutoMapper copies the reply's fields onto the stored DTO in place, so a later Cancel
            // restores these updated values.
            Mapper.Map(clientSetting, settingDto);
        }

        private async Task UpdateSettings(IList<SettingDto> settingsDtoList)
        {
            // Both the rebuild and the stored-list swap run on the main thread, so they cannot
            // interleave with other UI-thread work on SettingDtoList.
            await _applicationWrapper.InvokeToMainThreadAsync(() =>
            {
                HandleUpdateSettings(settingsDtoList);
                if (settingsDtoList != null)
                {
                    // The stored server list is replaced only for a non-null reply, so a failed
                    // load keeps the previous one. The same list object is later edited in place
                    // by UpdateClientSetting.
                    _backendSettingDtoList = settingsDtoList;
                }
            });
        }
        #endregion
    }
}
