/*
 * Backs the LED settings page by reading the serial port name, baud rate, available port names and
 * a red, green and blue color through a hub proxy, exposing them as bindable properties and
 * writing port, baud rate and color back on Save. Loading runs on each navigation to the page, and
 * both loading and saving end by leaving edit mode. The two commands switch the LED on or off
 * straight away through the same proxy, apart from the edited values.
 */
namespace MelbeVex.Ui.Led.ViewModels
{
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using MelbeVex.Ui.Led.Properties;

    using Prism.Commands;
    using Prism.Events;
    using Prism.Regions;

    using ServiceContracts;
    using ServiceContracts.Led;
    using ServiceContracts.SignalR;

    using Ui.Infrastructure.Events;
    using Ui.Infrastructure.ViewModels;

    /// <summary>
    /// Navigating in subscribes to the global Save and Cancel actions and navigating away
    /// unsubscribes, so only a shown page reacts to them.
    /// </summary>
    public class LedSettingsViewModel : EditModeViewModelBase, INavigationAware
    {
        #region Fields

        /// <summary>
        /// Used only to subscribe and unsubscribe ActionCalled on the GlobalActionsSettings event.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Obtained once from the service factory; every load, save and switch call goes through it
        /// by hub method name.
        /// </summary>
        private readonly IHubProxy _ledHub;

        private int _baudRate;

        private int _blue;

        private int _green;

        private string _portName;

        private int _red;

        /// <summary>
        /// Holds the port names joined with semicolons, or the NoPortsFound resource text when the
        /// service reports none.
        /// </summary>
        private string _availablePorts;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Each setter here stores the value and raises change notification with no validation or
        /// equality check, so bound controls refresh on every assignment, including the ones made
        /// while loading.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return _baudRate;
            }
            set
            {
                _baudRate = value;
                RaisePropertyChanged();
            }
        }

        public int Blue
        {
            get
            {
                return _blue;
            }
            set
            {
                _blue = value;
                RaisePropertyChanged();
            }
        }

        public int Green
        {
            get
            {
                return _green;
            }
            set
            {
                _green = value;
                RaisePropertyChanged();
            }
        }

        public string PortName
        {
            get
            {
                return _portName;
            }
            set
            {
                _portName = value;
                RaisePropertyChanged();
            }
        }

        public string AvailablePorts
        {
            get
            {
                return _availablePorts;
            }
            set
            {
                _availablePorts = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Red, Green and Blue are not range-checked here; Color.FromArgb in SaveLedSettings throws
        /// for any value outside 0 to 255.
        /// </summary>
        public int Red
        {
            get
            {
                return _red;
            }
            set
            {
                _red = value;
                RaisePropertyChanged();
            }
        }

        public ICommand SwitchOffCommand { get; }

        public ICommand SwitchOnCommand { get; }

        #endregion // Properties

        #region Constructors

        /// <summary>
        /// Nothing is loaded here; values arrive only when navigation reaches the page.
        /// </summary>
        public LedSettingsViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _ledHub = serviceFactory.GetLedHub();

            SwitchOnCommand = new DelegateCommand(SwitchOn);
            SwitchOffCommand = new DelegateCommand(SwitchOff);
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view instead
        /// of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(ActionCalled);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Subscribe before loading so a Save or Cancel raised during the load is not lost.
            _eventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(ActionCalled);

            await LoadLedSettings();
        }

        /// <summary>
        /// Save and Cancel are ignored unless the page is in edit mode, so other pages' actions do
        /// not touch the light.
        /// </summary>
        private async void ActionCalled(ActionType action)
        {
            if (!IsEditMode)
            {
                return;
            }

            switch (action)
            {
                case ActionType.Save:
                    await SaveLedSettings();
                    break;
                case ActionType.Cancel:
                    // Cancel discards edits by reloading the values from the service, which also
                    // leaves edit mode.
                    await LoadLedSettings();
                    break;
                default:
                    return;
            }
        }

        private async Task LoadLedSettings()
        {
            // The first call returns both the current connection and the list of port names the
            // service offers.
            var response = await _ledHub.Invoke<ComConnectionResponse>("GetComConnectionSettings", new Request());
            PortName = response.Connection.PortName;
            BaudRate = response.Connection.BaudRate;
            // For port names COM1 and COM3 the fold builds "COM1;COM3;" and TrimEnd gives
            // "COM1;COM3"; an empty list gives an empty string, which picks the NoPortsFound text.
            var portNames = response.PortNames.Aggregate(string.Empty, (current, portName) => current + portName + ";").TrimEnd(';');
            AvailablePorts = portNames.Length > 0 ? portNames : Resources.NoPortsFound;

            // The color is read in a second, sequential call; if the first call throws, neither
            // the color nor edit mode is updated.
            var ledColorResponse = await _ledHub.Invoke<GetLedColorResponse>("GetLedColor", new Request());
            Red = ledColorResponse.LedColor.R;
            Green = ledColorResponse.LedColor.G;
            Blue = ledColorResponse.LedColor.B;

            // Edit mode is left only after both reads have filled the properties.
            HandleDisableEditMode();
        }

        private async Task SaveLedSettings()
        {
            // Only port name and baud rate are sent; the available-ports text is display-only and
            // never written back.
            var comConnectionRequest = new ComConnectionRequest
                                           {
                                               Connection = new ComConnectionInformation
                                                                {
                                                                    PortName = PortName,
                                                                    BaudRate = BaudRate
                                                                }
                                           };
            // The returned response is not examined; only an exception from Invoke stops the color
            // save below.
            await _ledHub.Invoke<ComConnectionResponse>("SaveComConnectionSettings", comConnectionRequest);

            // Alpha is fixed at 0, so Red 255, Green 128, Blue 0 is sent as ARGB (0, 255, 128, 0).
            var ledColorRequest = new SaveLedColorRequest
                                      {
                                          LedColor = System.Drawing.Color.FromArgb(0, Red, Green, Blue)
                                      };

            await _ledHub.Invoke<Response>("SaveLedColor", ledColorRequest);
            // The properties are not reloaded after saving, so they keep the values as entered.
            HandleDisableEditMode();
        }

        /// <summary>
        /// Acts immediately through the hub, whatever the edit mode, and does not save pending
        /// edits.
        /// </summary>
        private async void SwitchOff()
        {
            await _ledHub.Invoke<Response>("SwitchOffLed", new Request());
        }

        private async void SwitchOn()
        {
            await _ledHub.Invoke<Response>("SwitchOnLed", new Request());
        }

        #endregion // Methods
    }
}
