/*
 * Reads and writes connection settings through ConfigurationHelper, using keys built by appending
 * a fixed suffix to SettingName. When a saved port is null or empty, the default port given to the
 * constructor is used in its place. All writes go through one static lock and end with Save.
 * ConfigurationHelper is property-injected, so every method needs it assigned first.
 */
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Led;
using System.Globalization;

namespace MelbeVex.Infrastructure.Common.Connections
{
    public class ConnectionSettingObtainer : IConnectionSettingObtainer
    {
        /// <summary>
        /// Static, so saves from every instance are serialized, even when they use different
        /// setting names.
        /// </summary>
        private static readonly object LockObject = new object();

        private readonly string _defaultPort;

        /// <summary>
        /// With this constructor the default port is empty, so an empty port stays empty when
        /// saved.
        /// </summary>
        public ConnectionSettingObtainer(string addressSettingName) : this(addressSettingName, string.Empty)
        {
        }

        public ConnectionSettingObtainer(string addressSettingName, string defaultPort)
        {
            SettingName = addressSettingName;
            _defaultPort = defaultPort;
        }

        public IConfigurationHelper ConfigurationHelper { get; set; }

        public string SettingName { get; set; }

        public ComConnectionInformation GetComConnectionSettings()
        {
            // With SettingName "Led" the keys read are "LedPortName" and "LedBaudRate".
            return new ComConnectionInformation
            {
                PortName = ConfigurationHelper.GetAppSettings(SettingName + "PortName"),
                BaudRate = ConfigurationHelper.GetAppSettings<int>(SettingName + "BaudRate")
            };
        }

        public ClientConnectionInformation GetConnectionSettings()
        {
            return new ClientConnectionInformation
            {
                Address = ConfigurationHelper.GetAppSettings(SettingName + "Address"),
                Port = ConfigurationHelper.GetAppSettings(SettingName + "Port")
            };
        }

        public double GetLiveMessageInterval()
        {
            // SettingName itself is the key here, with no suffix; a null name becomes the empty
            // key.
            return ConfigurationHelper.GetAppSettings<double>(SettingName ?? "");
        }

        public ComConnectionInformation SaveComConnectionSettings(ComConnectionInformation connection)
        {
            lock (LockObject)
            {
                ConfigurationHelper.ChangeAppSettings(SettingName + "BaudRate", connection.BaudRate.ToString(CultureInfo.InvariantCulture));
                var port = connection.PortName;
                // The fallback is written both to configuration and back onto the passed object,
                // which is then returned.
                port = string.IsNullOrEmpty(port) ? _defaultPort : port;
                ConfigurationHelper.ChangeAppSettings(SettingName + "PortName", port);
                connection.PortName = port;
                // Save runs once, after both keys are changed and while the lock is still held, so
                // another save cannot slip in between the two keys.
                ConfigurationHelper.Save();
                return connection;
            }
        }

        public ClientConnectionInformation SaveConnectionSettings(ClientConnectionInformation connection)
        {
            lock (LockObject)
            {
                ConfigurationHelper.ChangeAppSettings(SettingName + "Address", connection.Address);
                var port = connection.Port;
                // Same fallback as the COM case: an empty port becomes _defaultPort in
                // configuration and on the returned object.
                port = string.IsNullOrEmpty(port) ? _defaultPort : port;
                ConfigurationHelper.ChangeAppSettings(SettingName + "Port", port);
                connection.Port = port;
                ConfigurationHelper.Save();
                return connection;
            }
        }

        public double SaveLiveMessageInterval(double interval)
        {
            lock (LockObject)
            {
                // Invariant culture writes the interval with a "." decimal separator whatever the
                // machine's locale, for example 2.5 rather than "2,5".
                ConfigurationHelper.ChangeAppSettings(SettingName ?? "", interval.ToString(CultureInfo.InvariantCulture));
                ConfigurationHelper.Save();
                return interval;
            }
        }
    }
}
