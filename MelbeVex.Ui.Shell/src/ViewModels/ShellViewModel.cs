/*
 * Runs the main window's lifecycle against the backend SignalR hubs. The window starts minimized
 * and hidden from the taskbar. Connect shows the splash screen and then follows the service
 * factory's combined connection state. On each Connected state it closes the splash, maximizes the
 * window, refreshes title, test mode and navigation layout, and loads permissions if none exist.
 * Every state change is also published as a connection status event. Event aggregator messages
 * trigger title, layout and mode refreshes, and the hub teardown when the shell really closes. Hub
 * queries run as async void methods that log their own failures.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.AspNetCore.SignalR.Client;
using Prism.Commands;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Database;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Logging;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Shell.Views;
using EnvironmentState = ServiceContracts.Odf.Models.EnvironmentState;
using HubConnectionState = Microsoft.AspNetCore.SignalR.Client.HubConnectionState;

namespace MelbeVex.Ui.Shell.ViewModels;

public class ShellViewModel : ExtendedBaseViewModel
{
    private readonly IHubProxy _databaseHub;
    private readonly IEventAggregator _eventAggregator;
    private readonly IHubProxy _odfHub;
    private readonly IServiceFactory _serviceFactory;
    private readonly IHubProxy _settingsHub;
    private DateTime? _expirationDate;
    private bool _isFullScreen;
    private bool _isTestMode;
    private bool _shellClosed;
    private bool _showCompactConnection;
    private bool _showInTaskBar;
    private bool _showMenuNavigation;
    private bool _showReconnectedView;
    private bool _showSidebarNavigation;
    private string _statusText;
    private string _title;
    private WindowState _windowState;

    public ShellViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator) : base()
    {
        _serviceFactory = serviceFactory;
        _eventAggregator = eventAggregator;

        _settingsHub = serviceFactory.GetSettingsHub();
        _odfHub = serviceFactory.GetOdfHub();
        _databaseHub = serviceFactory.GetDatabaseHub();

        _statusText = "Disconnected";

        // The window stays minimized and out of the taskbar until the backend first reports
        // Connected.
        ShowInTaskBar = false;
        WindowState = WindowState.Minimized;

        CommandFullScreen = new DelegateCommand(OnFullScreenSwitch);
        // ObservesProperty re-evaluates the can-execute check whenever IsFullScreen changes, so
        // exit is available only in full screen.
        CommandExitFullScreen = new DelegateCommand(
            OnFullScreenSwitch,
            () => IsFullScreen).ObservesProperty(() => IsFullScreen);

        _eventAggregator.GetEvent<UiSettingsSavedEvent>().Subscribe(OnUiSettingsChanged);
        _eventAggregator.GetEvent<DatabaseChangedEvent>().Subscribe(_ =>
        {
            SetWindowTitle();
        });
        _eventAggregator.GetEvent<ShellClosedEvent>().Subscribe(OnShellClosed);
        // A status change re-queries the environment state to refresh IsTestMode.
        _eventAggregator.GetEvent<HovtpStatusChangedEvent>().Subscribe(OnHovtpStatusChanged);
    }

    public ICommand CommandExitFullScreen { get; }

    public ICommand CommandFullScreen { get; }

    public DateTime? ExpirationDate
    {
        get => _expirationDate;
        set => SetProperty(ref _expirationDate, value);
    }

    public bool IsFullScreen
    {
        get => _isFullScreen;
        set
        {
            _isFullScreen = value;
            RaisePropertyChanged(nameof(IsFullScreen));
        }
    }

    public bool IsTestMode
    {
        get => _isTestMode;
        set
        {
            _isTestMode = value;
            RaisePropertyChanged(nameof(IsTestMode));
        }
    }

    /// <summary>
    /// Each read builds a new command; Shell executes it from its Loaded handler.
    /// </summary>
    public DelegateCommand Loaded => new(Connect);

    public ILoggingWrapper LoggingWrapper { get; set; }

    public INavigationProvider NavigationProvider { get; set; }

    public bool ShowCompactConnection
    {
        get => _showCompactConnection;
        set
        {
            _showCompactConnection = value;
            RaisePropertyChanged(nameof(ShowCompactConnection));
        }
    }

    public bool ShowInTaskBar
    {
        get => _showInTaskBar;
        set => SetProperty(ref _showInTaskBar, value);
    }

    public bool ShowMenuNavigation
    {
        get => _showMenuNavigation;
        set
        {
            _showMenuNavigation = value;
            RaisePropertyChanged(nameof(ShowMenuNavigation));
        }
    }

    public bool ShowSidebarNavigation
    {
        get => _showSidebarNavigation;
        set
        {
            _showSidebarNavigation = value;
            RaisePropertyChanged(nameof(ShowSidebarNavigation));
        }
    }

    public MelbeVexSplashScreen SplashScreen { get; set; }

    public string StatusText
    {
        get => _statusText;
        set => SetProperty(ref _statusText, value);
    }

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public WindowState WindowState
    {
        get => _windowState;
        set => SetProperty(ref _windowState, value);
    }

    /// <summary>
    /// SplashScreen and LoggingWrapper are assigned from outside and must be set before this runs,
    /// since both are used without null checks.
    /// </summary>
    public void Connect()
    {
        SplashScreen.Show();

        _serviceFactory.CombinedConnectionStateChanged += ServiceFactory_CombinedConnectionStateChanged;

        _databaseHub.Reconnecting += OnReconnecting;

        // Manually trigger updating connection state to initial
        ServiceFactory_CombinedConnectionStateChanged(default, EventArgs.Empty);
    }

    /// <summary>
    /// Detaches both handlers so no further state changes arrive, then disposes the service factory
    /// when it supports async disposal.
    /// </summary>
    private void CloseSignalR()
    {
        _serviceFactory.CombinedConnectionStateChanged -= ServiceFactory_CombinedConnectionStateChanged;

        _databaseHub.Reconnecting -= OnReconnecting;

        (_serviceFactory as IAsyncDisposable)?.DisposeAsync();
    }

    private async Task<string> GetFigureSkatingManagerTitle()
    {
        var productVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        // Keeps the product version up to the first '+', dropping anything after it. A missing
        // version leaves that part of the title empty.
        var frameworkVersion = productVersionInfo.ProductVersion?.Split('+').FirstOrDefault();

        // The legacy-mode query runs on every title refresh; if it fails, the exception reaches
        // SetWindowTitle's catch.
        var legacyModeResponse = await _settingsHub.Invoke<LegacyModeResponse>(
            "GetLegacyMode",
            new LegacyModeRequest());

        var legacyMode = string.Empty;

        if (legacyModeResponse.IsLegacyMode)
        {
            legacyMode = " (Legacy mode)";
        }

        return "Figure Skating Manager " + frameworkVersion + legacyMode;
    }

    private async void GetMode()
    {
        try
        {
            var environmentState = await _odfHub.Invoke<GetEnvironmentStateResponse>(
                "GetEnvironmentState",
                new GetEnvironmentStateRequest());

            // Test mode is on only when the ODF environment state is T.
            IsTestMode = environmentState.OdfEnviromentState == EnvironmentState.T;
        }
        catch (Exception ex)
        {
            LoggingWrapper.Error(ex, "Get Mode");
        }
    }

    private async void LoadUiSettings()
    {
        try
        {
            var uiSettings = await _settingsHub.Invoke<UiSettingsResponse>(
                "GetUiSettings",
                new UiSettingsRequest());

            // MenuInFullscreen switches to the compact menu layout while full screen; an unknown value
            // throws and is only logged.
            switch (uiSettings.NavigationPosition)
            {
                // The sidebar and menu layouts exclude each other; the compact connection display
                // appears only with the menu layout.
                case NavigationPosition.SideBar:
                    ShowMenuNavigation = false;
                    ShowSidebarNavigation = true;
                    ShowCompactConnection = false;
                    break;
                case NavigationPosition.Menu:
                    ShowMenuNavigation = true;
                    ShowSidebarNavigation = false;
                    ShowCompactConnection = true;
                    break;
                case NavigationPosition.MenuInFullscreen:
                    ShowMenuNavigation = IsFullScreen;
                    ShowSidebarNavigation = !IsFullScreen;
                    ShowCompactConnection = IsFullScreen;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        catch (Exception ex)
        {
            LoggingWrapper.Error(ex, "Load UI Settings");
        }
    }

    private void LogBackendConnectionState(HubConnectionState state)
    {
        // Disconnected and unrecognised states are logged as warnings, the others as info.
        switch (state)
        {
            case HubConnectionState.Connecting:
                LoggingWrapper.Info("SignalR: FSM connecting to Backend");
                break;
            case HubConnectionState.Connected:
                LoggingWrapper.Info("SignalR: FSM connected to Backend");
                break;
            case HubConnectionState.Reconnecting:
                LoggingWrapper.Info("SignalR: FSM reconnecting to Backend");
                break;
            case HubConnectionState.Disconnected:
                LoggingWrapper.Warn("SignalR: FSM disconnected from Backend");
                break;
            default:
                LoggingWrapper.Warn("SignalR: Unknown connection state");
                break;
        }
    }

    private void OnFullScreenSwitch()
    {
        // The layout is reloaded because the MenuInFullscreen setting depends on IsFullScreen.
        IsFullScreen = !IsFullScreen;
        LoadUiSettings();
    }

    private void OnHovtpStatusChanged(bool obj)
    {
        GetMode();
    }

    private void OnPermissionsLoaded(object sender, EventArgs e)
    {
        // Unsubscribes itself, so the expiration date is copied once for each subscription made in
        // the connection handler.
        PermissionProvider.PermissionsLoaded -= OnPermissionsLoaded;
        ExpirationDate = PermissionProvider.ExpirationDate;
    }

    private void OnReconnecting(object sender, EventArgs e)
    {
        // Flags the next Connected state to show the reconnected notice. Dispatcher.Invoke runs
        // the error notification on the UI thread.
        _showReconnectedView = true;

        // Show connection error
        Application.Current.Dispatcher.Invoke(() =>
        {
            MessageBox.ShowUserNotification(Properties.Resources.ConnectionErrorTitle,
                Properties.Resources.ConnectionErrorMessage);
        });
    }

    private void OnShellClosed(bool closed)
    {
        // Only a confirmed close (true) tears down the hubs; a cancelled close leaves the
        // connection running.
        _shellClosed = closed;
        if (_shellClosed)
        {
            CloseSignalR();
        }
    }

    private void OnUiSettingsChanged(bool obj)
    {
        LoadUiSettings();
    }

    private void ServiceFactory_CombinedConnectionStateChanged(object sender, EventArgs e)
    {
        // The state is read once, so the log, the status text and the published event all use the
        // same value.
        var connectionState = _serviceFactory.CombinedState;

        LogBackendConnectionState(connectionState);

        // The default branch is listed first but matches only when no case applies. Connecting
        // leaves the status text unchanged.
        switch (connectionState)
        {
            default:
                LoggingWrapper.Error("Unknown connection state");
                break;
            case HubConnectionState.Connected:
                StatusText = "Connected";

                // Closing the splash is marshalled to the UI thread and is skipped when there is
                // no current Application.
                Application.Current?.Dispatcher?.Invoke(() => SplashScreen.Close());

                // Reveals the main window, which has been minimized and hidden from the taskbar
                // since construction.
                WindowState = WindowState.Maximized;
                ShowInTaskBar = true;
                SetWindowTitle();

                // These three calls are async void, so they start hub requests and return at once;
                // their results may arrive in any order.
                GetMode();

                LoadUiSettings();

                UpdateAllConnectionStatus();

                // Permissions are loaded only when none are present, so a reconnect with
                // permissions already loaded does not reload them.
                if (PermissionProvider.Permissions == null || !PermissionProvider.Permissions.Any())
                {
                    // The handler is attached before LoadPermissions so that a PermissionsLoaded
                    // event raised during that call is not missed.
                    PermissionProvider.PermissionsLoaded += OnPermissionsLoaded;

                    try
                    {
                        PermissionProvider.LoadPermissions();
                    }
                    catch (Exception ex)
                    {
                        LoggingWrapper.Error(ex, "Load Permissions");
                    }
                }

                break;
            case HubConnectionState.Reconnecting:
                StatusText = "Reconnecting";
                break;
            case HubConnectionState.Disconnected:
                StatusText = "Disconnected";
                break;
            case HubConnectionState.Connecting:
                break;
        }

        // Published for every state, including Connecting, under the fixed connection name
        // "Backend".
        _eventAggregator.GetEvent<ConnectionStatusChangedEvent>().Publish(new ConnectionFrontendStateDto
        {
            ConnectionName = "Backend",
            ConnectionState = connectionState
        });

        switch (connectionState)
        {
            // The reconnected notice follows the status event and appears only after
            // OnReconnecting has set the flag.
            case HubConnectionState.Connected:
                ShowReconnectedView();
                break;
        }
    }

    private async void SetWindowTitle()
    {
        try
        {
            // The database name and the product title are fetched one after the other. If either
            // call fails, the catch logs it and Title keeps its previous value. The result reads
            // like "Figure Skating Manager <version> (Legacy mode) (Current Database: <name>)".
            var dataBaseNameResult = await _databaseHub.Invoke<GetCurrentDatabaseNameResponse>(
                "GetCurrentDatabaseName",
                new Request());

            var title = await GetFigureSkatingManagerTitle();

            Title = title + $" (Current Database: {dataBaseNameResult.Name})";
        }
        catch (Exception ex)
        {
            LoggingWrapper.Error(ex, "Set Window Title");
        }
    }

    private void ShowReconnectedView()
    {
        // The flag is cleared before notifying, so each reconnect cycle produces at most one
        // notice.
        if (!_showReconnectedView)
        {
            return;
        }

        _showReconnectedView = false;

        // Show connection success on second connection attempt
        Application.Current.Dispatcher.Invoke(() =>
        {
            MessageBox.ShowUserNotification(Properties.Resources.ConnectionReconnectedTitle,
                Properties.Resources.ConnectionReconnectedMessage);
        });
    }

    /// <summary>
    /// Asks the settings hub to refresh every connection's status; the response is ignored and
    /// errors are only logged.
    /// </summary>
    private async void UpdateAllConnectionStatus()
    {
        try
        {
            await _settingsHub.Invoke<Response>(
                "UpdateAllConnectionStatus",
                new Request());
        }
        catch (Exception ex)
        {
            LoggingWrapper.Error(ex, "Load UI Settings");
        }
    }
}
