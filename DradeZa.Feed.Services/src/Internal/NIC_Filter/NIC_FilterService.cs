/*
 * Narrows lists of local IP address strings to whitelisted prefixes for three filter kinds: IPv4,
 * IPv6 and IPv4 WAN. Initialize or Reinitialize builds the whitelists from the given config,
 * falling back to comma-separated environment variables and then, for the two IPv4 kinds when
 * automatic filtering is on, to built-in default prefixes. GetFilteredNIC keeps the addresses that
 * match any whitelist entry. With automatic filtering on, it falls back to all addresses when none
 * match and caps the result at MaxAddresses. Automatic filtering stays on unless
 * TSF_DEACTIVATE_AUTO_NIC_FILTER is "true" or "1", and that variable is read again on every check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure;
using Definitions = DradeZa.Feed.Infrastructure.Definitions;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models.NIC_Filter;
using DradeZa.Calvilia.Base.Logging.Interface;

// ReSharper disable once CheckNamespace
namespace DradeZa.Feed.Services.Internal.NIC_Filter
{
    internal class NIC_FilterService : INIC_FilterService, IInitializable
    {
        #region Fields

        /// <summary>
        /// Replaced as a whole by InitializeNicFilter and read by GetDefinedWhitelist; it is only
        /// meaningful after Initialize.
        /// </summary>
        private NicFilterConfig _nicConfiguration;

        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        #endregion

        #region Constructors

        public NIC_FilterService(ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler));
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        #endregion

        #region Methods

        private bool IpAddressMatchWhiteList(string ip, IEnumerable<string?> whitelist)
        {
            if (whitelist.IsEmpty())
            {
                return true;
            }

            foreach (var wl in whitelist)
            {
                var isWildcard = wl!.Contains("*");
                var whitelistCheckAddress = isWildcard ? wl[..wl.IndexOf("*", StringComparison.Ordinal)] : wl;
            
                if (ip.StartsWith(whitelistCheckAddress))
                {
                    return true;
                }
            }

            return false;
        }
        
        private string? GetEnvironmentVariable(string variableName)
        {
            return Environment.GetEnvironmentVariable(variableName);
        }

        /// <summary>
        /// The value is lower-cased before comparison, so "TRUE" or "1" turns automatic filtering
        /// off; an unset or empty variable, or any other value, leaves it on.
        /// </summary>
        private bool IsAutoNicFilter()
        {
            var autoNicFilterChecker = GetEnvironmentVariable("TSF_DEACTIVATE_AUTO_NIC_FILTER");
            if (string.IsNullOrEmpty(autoNicFilterChecker))
            {
                return true;
            }

            return !autoNicFilterChecker.ToLower().In(new[] { "true", "1" });
        }

        /// <summary>
        /// Each kind reads its own variable. An unset variable returns null so GenerateFilter moves
        /// on to the next source. A value such as " 10.*, 192.168.* " becomes ["10.*",
        /// "192.168.*"], with blank entries dropped and spaces trimmed.
        /// </summary>
        private IEnumerable<string>? GetCustomNicFilter(NIC_FilterKind filterKind)
        {
            string? enumString = null;
            switch (filterKind)
            {
                case NIC_FilterKind.IP_V4:
                    enumString = GetEnvironmentVariable("TSF_CUSTOM_IPV4_NIC_FILTER");
                    break;
                
                case NIC_FilterKind.IP_V6:
                    enumString = GetEnvironmentVariable("TSF_CUSTOM_IPV6_NIC_FILTER");
                    break;
                
                case NIC_FilterKind.IP_V4_WAN:
                    enumString = GetEnvironmentVariable("TSF_CUSTOM_IPV4_WAN_NIC_FILTER");
                    break;
                
                default:
                    enumString = null;
                    break;
            }

            if (enumString == null)
            {
                return null;
            }

            try
            {
                return enumString.Split(new []{','}, StringSplitOptions.RemoveEmptyEntries).Select(x=> x.Trim()).ToArray();
            }
            catch (Exception exception)
            {
                _loggingApplicationHandler.Error(exception, "Error while parsing custom NIC filter, check the variable syntax.");
                return Enumerable.Empty<string>();
            }
        }
        
        /// <summary>
        /// The IPv6 list never uses the default fallback, so with no config and no variable it
        /// stays empty and therefore accepts every IPv6 address.
        /// </summary>
        private void InitializeNicFilter(NicFilterConfig configuration)
        {
            var automatic = IsAutoNicFilter();

            _nicConfiguration = new NicFilterConfig
            {
                IpV4NicFilter = GenerateFilter(configuration.IpV4NicFilter, GetCustomNicFilter(NIC_FilterKind.IP_V4), automatic),
                IpV6NicFilter = GenerateFilter(configuration.IpV6NicFilter, GetCustomNicFilter(NIC_FilterKind.IP_V6), false),
                IpV4WanNicFilter = GenerateFilter(configuration.IpV4WanNicFilter, GetCustomNicFilter(NIC_FilterKind.IP_V4_WAN), automatic),
                MaxAddresses = configuration.MaxAddresses
            };
        }
        
        /// <summary>
        /// The first non-null source wins, in the order config, environment, default. A non-null
        /// but empty config list is returned as is and then matches everything.
        /// </summary>
        private IEnumerable<string> GenerateFilter(IEnumerable<string>? filterFromConfig, IEnumerable<string>? globalFilter, bool useDefaultFilterFallback)
        {
            if (filterFromConfig != null)
            {
                return filterFromConfig;
            }
            
            if (globalFilter != null)
            {
                return globalFilter;
            }
            
            if (useDefaultFilterFallback)
            {
                return Definitions.Constants.Default_NIC_Filter.DefaultVlan_IPv4_NICs;
            }

            return Enumerable.Empty<string>();
        }

        private IEnumerable<string> GetDefinedWhitelist(NIC_FilterKind filterKind)
        {
            switch (filterKind)
            {
                case NIC_FilterKind.IP_V4:
                    // The null-forgiving operators rely on InitializeNicFilter setting all three
                    // lists, since GenerateFilter never returns null.
                    return _nicConfiguration.IpV4NicFilter!;
                case NIC_FilterKind.IP_V6:
                    return _nicConfiguration.IpV6NicFilter!;
                case NIC_FilterKind.IP_V4_WAN:
                    return _nicConfiguration.IpV4WanNicFilter!;
                default:
                    return Enumerable.Empty<string>();
            }
        }

        #endregion

        #region Publics

        public void Initialize(NicFilterConfig config)
        {
            Ensure.That(config, nameof(config)).IsNotNull();
            // Initialize may run only once; later configuration changes have to go through
            // Reinitialize, which requires a prior Initialize.
            Ensure.That(Initialized, nameof(Initialized)).IsFalse();

            InitializeNicFilter(config);

            Initialized = true;
        }

        public void Reinitialize(NicFilterConfig config)
        {
            Ensure.That(config, nameof(config)).IsNotNull();
            Ensure.That(Initialized, nameof(Initialized)).IsTrue();
            
            InitializeNicFilter(config);
        }

        public IEnumerable<string> GetFilteredNIC(IEnumerable<string> availableIps, NIC_FilterKind applicableFilter)
        {
            Ensure.That(Initialized, nameof(Initialized)).IsTrue();

            var allIPs = availableIps.ToList();
            // The whitelist is looked up again for each address, and the result is materialised so
            // the emptiness check below does not re-run the filter.
            var whiteListedIPs = allIPs.ToList().Where(x => IpAddressMatchWhiteList(x, GetDefinedWhitelist(applicableFilter))).ToList();

            // Example: five addresses, none matching, automatic filtering on and MaxAddresses 2
            // gives the first two of all five addresses.
            if (whiteListedIPs.IsEmpty() && IsAutoNicFilter() && allIPs.Any())
            {
                whiteListedIPs = allIPs;
            }

            // MaxAddresses is cast to int before Take; with automatic filtering off, no cap is
            // applied.
            return IsAutoNicFilter() ? whiteListedIPs.Take((int)_nicConfiguration.MaxAddresses) : whiteListedIPs;
        }

        #endregion

        #region Props

        public bool Initialized { get; private set; }

        #endregion
    }
}
