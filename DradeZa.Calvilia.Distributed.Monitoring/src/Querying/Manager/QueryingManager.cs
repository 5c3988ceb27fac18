/*
 * Builds Prometheus instant-query URLs against one configured host and turns the parsed replies
 * into typed objects about a monitored machine: deployment, logged user, hardware, network cards,
 * endpoint and website connectivity, application heartbeat and SNMP device values. Initialize must
 * run once before any Get method, or CheckIsInitialized throws. Most Get methods fill a
 * label-matching selector template, write it into the shared _uriBuilder query, send the resulting
 * URL through the replaceable queryExecutor, and parse the reply with ApiResultParser inside
 * ExecuteParseQueryAsync. Values are then picked out of the flat metric list by the "__name__"
 * label and, for per-device metrics, by a second label, and converted with invariant-culture
 * parsing.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

using DradeZa.Calvilia.Distributed.Monitoring.Querying.Models;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.Monitoring.Querying.Parser;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;
using DradeZa.Calvilia.Distributed.Monitoring.Metrics;
using QueryStatus = DradeZa.Calvilia.Distributed.Monitoring.Querying.Enumeration.QueryResultStatus;

#endregion

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Manager
{
    /// <summary>
    /// This class should be used to query the data from the Storage API
    /// </summary>
    public class QueryingManager
    {
        #region Constants

        /// <summary>
        /// Label under which each returned series reports its metric name; every lookup by name
        /// compares against this label rather than a separate field.
        /// </summary>
        private const string _METRIC_NAME_LABEL = "__name__";
        /// <summary>
        /// Label read as the value of Gauge metrics in GetSingleOrDefaultValue; other metric types
        /// take their value from ComplexValues instead.
        /// </summary>
        private const string _METRIC_VALUE_LABEL = "value";

        /// <summary>
        /// Http client
        /// </summary>
        private static HttpClient _httpClient = new HttpClient();

        #endregion Constants

        #region Attributes

        /// <summary>
        /// Logging manager
        /// </summary>
        private readonly ILoggingManager _loggingManager;

        /// <summary>
        /// Uri builder
        /// </summary>
        private UriBuilder _uriBuilder;

        /// <summary>
        /// True if the manager has been initialized, false otherwise
        /// </summary>
        private bool _isInitialized;

        #endregion Attributes

        #region Setters

        /// <summary>
        /// Gets or sets the function that will be used to execute queries
        /// </summary>
        internal Func<string, Task<string>> queryExecutor { get; set; }

        #endregion Setters

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loggingManager">The logging manager</param>
        public QueryingManager(ILoggingManager loggingManager)
        {
            // Only logging is injected; the HTTP client is the static shared instance and the
            // target address comes later from Initialize.
            _loggingManager = loggingManager;
            // Defaults the executor to the real HTTP call. Because the property is internal and
            // settable, it can be replaced by a function that returns response text directly, and
            // every query still passes through ExecuteParseQueryAsync and the parser.
            queryExecutor = this.ExecuteQueryAsync;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initialize the manager
        /// </summary>
        /// <param name="hostname">The Prometheus Hostname</param>
        /// <param name="port">Prometheus Port</param>
        public void Initialize(string hostname, int port)
        {
            // The guards run before the initialized check, so invalid arguments throw even on a
            // repeated call.
            Guard.ArgumentNotNullOrWhiteSpace(hostname, nameof(hostname));
            Guard.ArgumentNotZeroOrNegativeValue(port, nameof(port));

            // Only the first call takes effect; later calls with another host or port change
            // nothing, and the builder keeps the first address.
            if (!_isInitialized)
            {
                _uriBuilder = new UriBuilder("http", hostname, port, "api/v1/query");

                // Set only after the builder exists, so passing CheckIsInitialized guarantees
                // _uriBuilder is non-null.
                _isInitialized = true;
            }
        }

        #region Deployment info

        /// <summary>
        /// Gets the deployment information (scrapped from Storage API and prometheus)
        /// </summary>
        /// <param name="hostname">The hostname</param>
        /// <returns>A <see cref="DeploymentInfo" /> instance containing information about the deployment of the monitored system</returns>
        public async Task<DeploymentInfo> GetDeploymentInfoAsync(string hostname)
        {
            Guard.ArgumentNotNullOrWhiteSpace(hostname, nameof(hostname));

            // Created up front so a failed query still returns an object whose fields keep their
            // defaults.
            DeploymentInfo deploymentInfo = new DeploymentInfo();

            // CheckIsInitialized throws rather than returning false, so this block is skipped only
            // by an exception.
            if (CheckIsInitialized())
            {

                // Selector template: $[metrics] is replaced by the MetricNames join text, matched
                // as a regex against __name__, and $[label_search] by comma-separated label
                // matchers.
                string joinedQuery = "{__name__=~\"$[metrics]\",$[label_search]}";
                joinedQuery = joinedQuery.Replace("$[metrics]", MetricNames.DeploymentMetricsJoin);

                // The hostname goes into a =~ matcher, so it is applied as a regex pattern rather
                // than compared literally.
                string[] labelsSearch =
                {
                    "hostname=~\"$[hostname]\"".Replace("$[hostname]", hostname)
                };

                // For hostname "pc01" the query reads {__name__=~"<join text>",hostname=~"pc01"}.
                string query = joinedQuery.Replace("$[label_search]", string.Join(",", labelsSearch));

                // The whole selector is percent-encoded as the single query parameter. The shared
                // builder is overwritten here, and its URL string is taken before the await below.
                _uriBuilder.Query = $"query={Uri.EscapeDataString(query)}";
                string requestUrl = _uriBuilder.ToString();

                // A null result means the request or the parsing threw; ExecuteParseQueryAsync has
                // already logged that exception.
                QueryResult apiResult = await ExecuteParseQueryAsync(requestUrl).ConfigureAwait(false);

                // The null-conditional sends a null result to the error branch, where the logged
                // error text is then null as well.
                if (apiResult?.Status == QueryStatus.Success)
                {
                    // Each field comes from the single series with that __name__; a missing series
                    // yields null and becomes "Unknown". If two series share the name,
                    // SingleOrDefault throws and the exception leaves this method.
                    deploymentInfo.MachineName = GetSingleOrDefaultValue(apiResult.Data, "stdk_deployment_machine_name") ?? "Unknown";
                    deploymentInfo.OsVersion = GetSingleOrDefaultValue(apiResult.Data, "stdk_deployment_os_version") ?? "Unknown";
                }
                else
                {
                    _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Error encountered while scraping deployment information from Prometheus : {0}", apiResult?.Error);
                }
            }

            return deploymentInfo;
        }

        #endregion Deployment info

        #region User details info

        /// <summary>
        /// Gets the user details information (scrapped from Storage API and prometheus)
        /// </summary>
        /// <param name="hostname">The hostname</param>
        /// <returns>A <see cref="UserDetailsInfo" /> instance containing information about the logged user of the machine hosting the monitored system</returns>
        public async Task<UserDetailsInfo> GetUserDetailsInfoAsync(string hostname)
        {
            Guard.ArgumentNotNullOrWhiteSpace(hostname, nameof(hostname));

            UserDetailsInfo userDetailsInfo = new UserDetailsInfo();

            if (CheckIsInitialized())
            {
                string joinedQuery = "{__name__=~\"$[metrics]\",$[label_search]}";

                // Same construction as the deployment lookup, with the user-details join text in
                // the __name__ matcher.
                joinedQuery = joinedQuery.Replace("$[metrics]", MetricNames.UserDetailsMetricsJoin);

                string[] labelsSearch =
                {
                    "hostname=~\"$[hostname]\"".Replace("$[hostname]", hostname)
                };

                string query = joinedQuery.Replace("$[label_search]", string.Join(",", labelsSearch));

                _uriBuilder.Query = $"query={Uri.EscapeDataString(query)}";

                string requestUrl = _uriBuilder.ToString();

                QueryResult apiResult = await ExecuteParseQueryAsync(requestUrl).ConfigureAwait(false);

                if (apiResult?.Status == QueryStatus.Success)
                {
                    // Only one logged-user series is read; a missing one becomes "Unknown".
                    userDetailsInfo.UserName = GetSingleOrDefaultValue(apiResult.Data, "stdk_userdetails_logged_users") ?? "Unknown";
                }
                else
                {
                    _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Error encountered while scraping user details information from Prometheus : {0}", apiResult?.Error);
                }
            }

            return userDetailsInfo;
        }

        #endregion User details info

        #region System hardware info

        /// <summary>
        /// Gets the system hardware information (scrapped from Storage API and prometheus)
        /// </summary>
        /// <param name="hostname">The hostname</param>
        /// <returns>A <see cref="SystemHardwareInfo" /> instance containing information about the hardware of the machine hosting the monitored system</returns>
        public async Task<SystemHardwareInfo> GetSystemHardwareInfoAsync(string hostname)
        {
            Guard.ArgumentNotNullOrWhiteSpace(hostname, nameof(hostname));

            SystemHardwareInfo systemHardwareInfo = new SystemHardwareInfo();

            if (CheckIsInitialized())
            {
                string joinedQuery = "{__name__=~\"$[metrics]\",$[label_search]}";

                joinedQuery = joinedQuery.Replace("$[metrics]", MetricNames.HardwareMetricsJoin);
                
                string[] labelsSearch =
                {
                    "hostname=~\"$[hostname]\"".Replace("$[hostname]", hostname)
                };

                string query = joinedQuery.Replace("$[label_search]", string.Join(",", labelsSearch));

                _uriBuilder.Query = $"query={Uri.EscapeDataString(query)}";

                string requestUrl = _uriBuilder.ToString();

                QueryResult apiResult = await ExecuteParseQueryAsync(requestUrl).ConfigureAwait(false);

                if (apiResult?.Status == QueryStatus.Success)
                {
                    // CpuUsage keeps its default when the metric is absent or not an
                    // invariant-culture float, e.g. "12.5" parses but "12,5" does not.
                    if (TryParseFloat(GetSingleOrDefaultValue(apiResult.Data, "stdk_hardware_cpu_usage"), out float cpuUsageValue))
                    {
                        systemHardwareInfo.CpuUsage = cpuUsageValue;
                    }

                    // One series per GPU. Each needs a gpu_name label and a parsable value; series
                    // missing either are skipped with no placeholder entry.
                    foreach (MetricResult metric in GetMetricsByName(apiResult.Data, "stdk_hardware_gpu_usage"))
                    {
                        // Reads this series' own value: its value label for gauges, otherwise its
                        // single complex value.
                        string value = GetSingleOrDefaultValue(metric);

                        if (metric.Labels.TryGetValue("gpu_name", out string name) && TryParseFloat(value, out float gpuUsageValue))
                        {
                            systemHardwareInfo.GpuUsage.Add(name, gpuUsageValue);
                        }
                    }

                    if (TryParseFloat(GetSingleOrDefaultValue(apiResult.Data, "stdk_hardware_total_memory"), out float totalMemoryValue))
                    {
                        systemHardwareInfo.TotalMemory = totalMemoryValue;
                    }

                    if (TryParseFloat(GetSingleOrDefaultValue(apiResult.Data, "stdk_hardware_available_memory"), out float availableMemoryValue))
                    {
                        systemHardwareInfo.AvailableMemory = availableMemoryValue;
                    }

                    // Unlike GPUs, every disk series yields an entry. A missing disk label gives
                    // "Unknown", and an unparsable value leaves DiskUsage at its default.
                    foreach (MetricResult metricDiskUsage in GetMetricsByName(apiResult.Data, "stdk_hardware_physical_disk_usage"))
                    {
                        DiskUsageInfo diskUsageInfo = new DiskUsageInfo
                        {
                            DiskName = GetSingleOrDefaultLabelValue(metricDiskUsage, "disk") ?? "Unknown"
                        };

                        if (TryParseFloat(GetSingleOrDefaultValue(metricDiskUsage), out float diskValue))
                        {
                            diskUsageInfo.DiskUsage = diskValue;
                        }

                        systemHardwareInfo.DiskUsage.Add(diskUsageInfo);
                    }

                    // Drive entries are keyed by the partition label; the percent and total
                    // metrics for the same drive are found by matching that label.
                    foreach (MetricResult driveAvailable in GetMetricsByName(apiResult.Data, "stdk_hardware_drive_available_space"))
                    {
                        DriveSpaceInfo driveSpaceInfo = new DriveSpaceInfo
                        {
                            DriveName = GetSingleOrDefaultLabelValue(driveAvailable, "partition") ?? "Unknown"
                        };

                        if (TryParseFloat(GetSingleOrDefaultValue(driveAvailable), out float availableSpace))
                        {
                            driveSpaceInfo.AvailableSpace = availableSpace;
                        }

                        // The lookup uses DriveName, so a drive with no partition label searches
                        // for the literal "Unknown" and matches only series labelled that way.
                        // More than one match throws from SingleOrDefault.
                        MetricResult drivePercentageAvailable = GetSingleMetricWithMatchingLabel(apiResult.Data, "stdk_hardware_drive_available_space_percent", "partition", driveSpaceInfo.DriveName);
                        MetricResult driveTotalSpace = GetSingleMetricWithMatchingLabel(apiResult.Data, "stdk_hardware_drive_total_space", "partition", driveSpaceInfo.DriveName);

                        // The percent or total series may be missing for a partition; the matching
                        // field then keeps its default.
                        if (drivePercentageAvailable != null && TryParseFloat(GetSingleOrDefaultValue(drivePercentageAvailable), out float percentageAvailableSpace))
                        {
                            driveSpaceInfo.AvailableSpacePercent = percentageAvailableSpace;
                        }

                        if (driveTotalSpace != null && TryParseFloat(GetSingleOrDefaultValue(driveTotalSpace), out float totalSpace))
                        {
                            driveSpaceInfo.TotalSpace = totalSpace;
                        }

                        systemHardwareInfo.DriveSpaces.Add(driveSpaceInfo);
                    }

                    // The battery status arrives as a comma-separated list of flag names, combined
                    // below into one BatteryStatusKind value.
                    string batteryStatus = GetSingleOrDefaultValue(apiResult.Data, "stdk_hardware_battery_status");
                    if (string.IsNullOrEmpty(batteryStatus))
                    {
                        systemHardwareInfo.BatteryStatus = BatteryStatusKind.None;
                    }
                    else
                    {
                        // Starts from None so the loop can OR in each recognised flag.
                        systemHardwareInfo.BatteryStatus = BatteryStatusKind.None;

                        // E.g. "A, B", where both are names defined in BatteryStatusKind, becomes
                        // A | B. Parts that Enum.TryParse rejects are skipped, so an all-unknown
                        // list leaves None. This overload is case-sensitive and also accepts
                        // numeric text.
                        foreach (string batteryStatusRepresentation in batteryStatus.Split(',').ToList())
                        {
                            if (Enum.TryParse(batteryStatusRepresentation.Trim(), out BatteryStatusKind batteryStatusKind))
                            {
                                systemHardwareInfo.BatteryStatus |= batteryStatusKind;
                            }
                        }
                    }
                    
                    // BatteryPercentage keeps its default when the series is absent or unparsable.
                    if (TryParseFloat(GetSingleOrDefaultValue(apiResult.Data, "stdk_hardware_battery_percentage"), out float batteryPercentageValue))
                    {
                        systemHardwareInfo.BatteryPercentage = batteryPercentageValue;
                    }
                }
                else
                {
                    _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Error encountered while scraping system hardware information from Prometheus : {0}", apiResult?.Error);
                }
            }

            return systemHardwareInfo;
        }

        #endregion System hardware info

        #region Network info

        /// <summary>
        /// Gets the network endpoint information (network card information) (scrapped from Storage API and prometheus)
        /// </summary>
        /// <param name="computerName">The hostname</param>
        /// <returns>A <see cref="NetworkEndpointInfo" /> instance containing information about the network of the machine hosting the monitored system</returns>
        public async Task<NetworkEndpointInfo> GetNetworkEndpointInfoAsync(string computerName)
        {
            Guard.ArgumentNotNullOrWhiteSpace(computerName, nameof(computerName));

            NetworkEndpointInfo networkEndpoint = new NetworkEndpointInfo();

            if (CheckIsInitialized())
            {
                string joinedQuery = "{__name__=~\"$[metrics]\",$[label_search]}";

                joinedQuery = joinedQuery.Replace("$[metrics]", MetricNames.NetworkEndpointMetricsJoin);

                // The computer name fills the same hostname regex matcher that the other lookups
                // use.
                string[] labelsSearch =
                {
                    "hostname=~\"$[hostname]\"".Replace("$[hostname]", computerName)
                };

                string query = joinedQuery.Replace("$[label_search]", string.Join(",", labelsSearch));

                _uriBuilder.Query = $"query={Uri.EscapeDataString(query)}";

                string requestUrl = _uriBuilder.ToString();

                QueryResult apiResult = await ExecuteParseQueryAsync(requestUrl).ConfigureAwait(false);

                if (apiResult?.Status == QueryStatus.Success)
                {
                    networkEndpoint.ComputerName = GetSingleOrDefaultValue(apiResult.Data, "stdk_network_computer_name") ?? "Unknown";
                    // Connected is kept as the metric's raw text rather than parsed.
                    networkEndpoint.Connected = GetSingleOrDefaultValue(apiResult.Data, "stdk_network_connected") ?? "Unknown";
                    
                    // Each stdk_network_card series carries a card name as its value. That name
                    // ties the usage, description, status, connection state, speed and IP series
                    // together through their network_card label.
                    foreach (MetricResult networkCardInfo in GetMetricsByName(apiResult.Data, "stdk_network_card"))
                    {
                        // A card with no value is named "Unknown", and the lookups below then
                        // match only series whose network_card label is "Unknown".
                        string networkCardName = GetSingleOrDefaultValue(networkCardInfo) ?? "Unknown";

                        // Each lookup returns null when no series has this card name, and throws
                        // when more than one does.
                        MetricResult networkCardUsage = GetSingleMetricWithMatchingLabel(apiResult.Data, "stdk_network_card_usage", "network_card", networkCardName);
                        MetricResult networkCardDescription = GetSingleMetricWithMatchingLabel(apiResult.Data, "stdk_network_card_description", "network_card", networkCardName);
                        MetricResult networkCardStatus = GetSingleMetricWithMatchingLabel(apiResult.Data, "stdk_network_card_status", "network_card", networkCardName);
                        MetricResult networkCardConnectionState = GetSingleMetricWithMatchingLabel(apiResult.Data, "stdk_network_card_connection_state", "network_card", networkCardName);
                        MetricResult networkCardSpeed = GetSingleMetricWithMatchingLabel(apiResult.Data, "stdk_network_card_speed", "network_card", networkCardName);
                        MetricResult networkCardIpAddresses = GetSingleMetricWithMatchingLabel(apiResult.Data, "stdk_network_card_ip_addresses", "network_card", networkCardName);

                        NetworkCardInfo networkCardInfoRecord = new NetworkCardInfo
                        {
                            Name = networkCardName,
                            Description = GetSingleOrDefaultValue(networkCardDescription) ?? "Unknown",
                            Status = GetSingleOrDefaultValue(networkCardStatus) ?? "Unknown",
                            ConnectionState = GetSingleOrDefaultValue(networkCardConnectionState) ?? "Unknown",
                            IpAddresses = GetSingleOrDefaultValue(networkCardIpAddresses)?.Split(';')?.ToList() ?? new List<string>()
                        };

                        // Usage and Speed keep their defaults when their series is missing,
                        // because parsing a null value fails.
                        if (networkCardUsage != null && TryParseFloat(GetSingleOrDefaultValue(networkCardUsage), out float networkCardUsageValue))
                        {
                            networkCardInfoRecord.Usage = networkCardUsageValue;
                        }

                        if (TryParseFloat(GetSingleOrDefaultValue(networkCardSpeed), out float networkCardSpeedValue))
                        {
                            networkCardInfoRecord.Speed = networkCardSpeedValue;
                        }

                        networkEndpoint.NetworkCards.Add(networkCardInfoRecord);
                    }
                }
                else
                {
                    _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Error encountered while scraping network endpoint information from Prometheus : {0}", apiResult?.Error);
                }
            }

            return networkEndpoint;
        }

        /// <summary>
        /// Gets the network endpoint connectivity information (scrapped from Storage API and prometheus)
        /// </summary>
        /// <param name="hostname">The hostname</param>
        /// <param name="endpoint">The endpoint</param>
        /// <returns>A <see cref="NetworkEndpointConnectivityInfo" /> instance containing information about the network connectivity of the machine hosting the monitored system</returns>
        public async Task<NetworkEndpointConnectivityInfo> GetNetworkEndpointConnectivityInfoAsync(string hostname, string endpoint)
        {
            Guard.ArgumentNotNullOrWhiteSpace(hostname, nameof(hostname));
            Guard.ArgumentNotNullOrWhiteSpace(endpoint, nameof(endpoint));

            NetworkEndpointConnectivityInfo networkEndpointConnectivity = new NetworkEndpointConnectivityInfo();

            if (CheckIsInitialized())
            {
                string joinedQuery = "{__name__=~\"$[metrics]\",$[label_search]}";

                // The join text for connectivity metrics replaces $[metrics]; the selector is then
                // narrowed by both hostname and endpoint.
                joinedQuery = joinedQuery.Replace("$[metrics]", MetricNames.NetworkEndpointConnectivityMetricsJoin);

                // The endpoint goes into a =~ matcher as well, so it is applied under regex rules.
                string[] labelsSearch =
                {
                    "hostname=~\"$[hostname]\"".Replace("$[hostname]", hostname),
                    $"endpoint=~\"{endpoint}\""
                };

                string query = joinedQuery.Replace("$[label_search]", string.Join(",", labelsSearch));

                _uriBuilder.Query = $"query={Uri.EscapeDataString(query)}";

                string requestUrl = _uriBuilder.ToString();

                QueryResult apiResult = await ExecuteParseQueryAsync(requestUrl).ConfigureAwait(false);

                // EndPoint is set before the status check, so it is filled even when the query
                // fails.
                networkEndpointConnectivity.EndPoint = endpoint;

                if (apiResult?.Status == QueryStatus.Success)
                {
                    // Integer fields use TryParseInt, which accepts a decimal point with a zero
                    // fraction, e.g. "12.0" gives 12, while "12.5" fails and leaves the default.
                    if (TryParseInt(GetSingleOrDefaultValue(apiResult.Data, "stdk_network_endpoint_connectivity_pingdelay_ms"), out int pingDelayValue))
                    {
                        networkEndpointConnectivity.PingDelay = pingDelayValue;
                    }

                    if (TryParseInt(GetSingleOrDefaultValue(apiResult.Data, "stdk_network_endpoint_connectivity_packet_errors_percentage"), out int packageErrorsValue))
                    {
                        networkEndpointConnectivity.PacketErrors = packageErrorsValue;
                    }

                    if (TryParseInt(GetSingleOrDefaultValue(apiResult.Data, "stdk_network_endpoint_connectivity_number_of_hops"), out int numberOfHopsValue))
                    {
                        networkEndpointConnectivity.NumberOfHops = numberOfHopsValue;
                    }

                    // Status and IP address stay as text, with "Unknown" when their series is
                    // absent.
                    string status = GetSingleOrDefaultValue(apiResult.Data, "stdk_network_endpoint_connectivity_status") ?? "Unknown";
                    networkEndpointConnectivity.Status = status;

                    string ipAddress = GetSingleOrDefaultValue(apiResult.Data, "stdk_network_endpoint_connectivity_ip_address") ?? "Unknown";
                    networkEndpointConnectivity.IpAddress = ipAddress;
                }
                else
                {
                    _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Error encountered while scraping network endpoint connectivity info from Prometheus : {0}", apiResult?.Error);
                }
            }

            return networkEndpointConnectivity;
        }

        #endregion Network info

        #region Stdk application info

        /// <summary>
        /// Gets the application availability information (scrapped from Storage API and prometheus)
        /// </summary>
        /// <param name="hostname">The hostname</param>
        /// <param name="applicationName">The application name value</param>
        /// <returns>A <see cref="ApplicationAvailabilityInfo" /> instance containing information about the availability of the monitored system</returns>
        public async Task<ApplicationAvailabilityInfo> GetApplicationAvailabilityInfoAsync(string hostname, string applicationName)
        {
            Guard.ArgumentNotNullOrWhiteSpace(hostname, nameof(hostname));
            Guard.ArgumentNotNullOrWhiteSpace(applicationName, nameof(applicationName));

            ApplicationAvailabilityInfo applicationAvailabilityInfo = new ApplicationAvailabilityInfo();

            if (CheckIsInitialized())
            {
                string joinedQuery = "{__name__=~\"$[metrics]\",$[label_search]}";

                joinedQuery = joinedQuery.Replace("$[metrics]", MetricNames.HeartbeatMetricsJoin);

                // Hostname and application name are both regex matchers, so the heartbeat series
                // must match both.
                string[] labelsSearch =
                {
                    "hostname=~\"$[hostname]\"".Replace("$[hostname]", hostname),
                    $"application_name=~\"{applicationName}\""
                };

                string query = joinedQuery.Replace("$[label_search]", string.Join(",", labelsSearch));

                _uriBuilder.Query = $"query={Uri.EscapeDataString(query)}";

                string requestUrl = _uriBuilder.ToString();

                QueryResult apiResult = await ExecuteParseQueryAsync(requestUrl).ConfigureAwait(false);

                // Name is set before the status check, so it is returned even on failure.
                applicationAvailabilityInfo.Name = applicationName;

                if (apiResult?.Status == QueryStatus.Success)
                {
                    // LastAssertion keeps the heartbeat timestamp as reported text, not a parsed
                    // date.
                    applicationAvailabilityInfo.LastAssertion = GetSingleOrDefaultValue(apiResult.Data, "stdk_application_heartbeat_text_timestamp") ?? "Unknown";
                }
                else
                {
                    _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Error encountered while scraping application availability info from Prometheus : {0}", apiResult?.Error);
                }
            }

            return applicationAvailabilityInfo;
        }

        /// <summary>
        /// Gets the website connectivity information (scrapped from Storage API and prometheus)
        /// </summary>
        /// <param name="hostname">The hostname</param>
        /// <param name="url">The service URL</param>
        /// <returns>A <see cref="WebsiteConnectivityInfo" /> instance containing information about the connectivity of the monitored system</returns>
        public async Task<WebsiteConnectivityInfo> GetWebsiteConnectivityInfoAsync(string hostname, string url)
        {
            Guard.ArgumentNotNullOrWhiteSpace(hostname, nameof(hostname));
            Guard.ArgumentNotNullOrWhiteSpace(url, nameof(url));

            WebsiteConnectivityInfo websiteConnectivityInfo = new WebsiteConnectivityInfo();

            if (CheckIsInitialized())
            {
                string joinedQuery = "{__name__=~\"$[metrics]\",$[label_search]}";

                joinedQuery = joinedQuery.Replace("$[metrics]", MetricNames.WebsiteConnectivityMetricsJoin);

                // The website label uses =, an exact match, unlike the regex matchers used for
                // hostname.
                string[] labelsSearch =
                {
                    "hostname=~\"$[hostname]\"".Replace("$[hostname]", hostname),
                    $"website=\"{url}\""
                };

                string query = joinedQuery.Replace("$[label_search]", string.Join(",", labelsSearch));

                _uriBuilder.Query = $"query={Uri.EscapeDataString(query)}";

                string requestUrl = _uriBuilder.ToString();

                QueryResult apiResult = await ExecuteParseQueryAsync(requestUrl).ConfigureAwait(false);

                // Url is set before the status check, so it is filled even when the query fails.
                websiteConnectivityInfo.Url = url;

                if (apiResult?.Status == QueryStatus.Success)
                {
                    // Status is true only for the exact text "1"; a missing series, "0" or text
                    // such as "1.0" all give false.
                    websiteConnectivityInfo.Status = GetSingleOrDefaultValue(apiResult.Data, "stdk_website_status") == "1";

                    if (TryParseFloat(GetSingleOrDefaultValue(apiResult.Data, "stdk_website_response_time"), out float responseTimeValue))
                    {
                        websiteConnectivityInfo.ResponseTime = responseTimeValue;
                    }

                    // Request counts go through TryParseInt, so a value with a nonzero fraction
                    // leaves the default of the field.
                    if (TryParseInt(GetSingleOrDefaultValue(apiResult.Data, "stdk_website_total_requests"), out int totalRequestsValue))
                    {
                        websiteConnectivityInfo.TotalRequests = totalRequestsValue;
                    }

                    if (TryParseInt(GetSingleOrDefaultValue(apiResult.Data, "stdk_website_success_requests"), out int successRequestsValue))
                    {
                        websiteConnectivityInfo.SuccessRequests = successRequestsValue;
                    }
                }
                else
                {
                    _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Error encountered while scraping website connectivity info from Prometheus : {0}", apiResult?.Error);
                }
            }

            return websiteConnectivityInfo;
        }

        #endregion Stdk application info

        #region SNMP info

        /// <summary>
        /// Gets the SNMP device information (scrapped Prometheus)
        /// </summary>
        /// <param name="instance">The hostname</param>
        /// <returns>A <see cref="SnmpDeviceInfo" /> instance containing information about a SNMP device</returns>
        public Task<SnmpDeviceInfo> GetSnmpDeviceInfoAsync(string instance)
        {
            Guard.ArgumentNotNullOrWhiteSpace(instance, nameof(instance));

            // An unparsable address is logged but the call still goes on, with address left null
            // and the instance text used as given in the query.
            if (!IPAddress.TryParse(instance, out IPAddress address))
            {
                _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Can't get SNMP device info, Invalid IP address");
            }

            // This method is not async, so the guard above throws straight to the caller before
            // any task is created.
            return this.GetSnmpDeviceInfoSafeAsync(instance, address);
        }

        private async Task<SnmpDeviceInfo> GetSnmpDeviceInfoSafeAsync(string instance, IPAddress address)
        {
            SnmpDeviceInfo snmpDeviceInfo = new SnmpDeviceInfo();

            if (CheckIsInitialized())
            {
                // This query is written already percent-encoded, with %22 for double quotes,
                // instead of going through Uri.EscapeDataString like the other lookups; instance
                // is inserted unchanged.
                _uriBuilder.Query = "query={instance=%22" + instance + "%22}&{job=~%22^snmp.*%22}";

                string requestUrl = _uriBuilder.ToString();

                QueryResult apiResult = await ExecuteParseQueryAsync(requestUrl).ConfigureAwait(false);

                // IpAddress holds the parsed address, or null when the instance was not an IP.
                snmpDeviceInfo.IpAddress = address;

                if (apiResult?.Status == QueryStatus.Success)
                {
                    // All returned series are handed over as they are, with no filtering by name
                    // or label.
                    snmpDeviceInfo.Values = apiResult.Data.MetricResults;
                }
                else
                {
                    _loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Error encountered while scraping SNMP device info from Prometheus : {0}", apiResult?.Error);
                }
            }

            return snmpDeviceInfo;
        }

        #endregion SNMP info

        /// <summary>
        /// Execute the given query
        /// </summary>
        /// <param name="query">The query to execute</param>
        /// <returns>a query result containing the result of the query</returns>
        public async Task<QueryResult> ExecuteParseQueryAsync(string query)
        {
            // Stays null when the executor or the parser throws, which the callers read as
            // failure.
            QueryResult apiResult = null;

            try
            {
                // The argument is a full request URL rather than a bare query expression, because
                // the default executor turns it straight into a Uri.
                string result = await queryExecutor(query).ConfigureAwait(false);
                apiResult = ApiResultParser.ParseResult(result);
            }
            catch (Exception e)
            {
                // Every exception here, from the network call or from parsing, is logged and not
                // rethrown, so callers only see a null result.
                _loggingManager.StdkFrameworkLoggingApplicationHandler.Error(e);
            }

            return apiResult;
        }

        /// <summary>
        /// Execute the given query
        /// </summary>
        /// <param name="query">The query to execute</param>
        /// <returns>A task containing the result as a string (to be deserialized afterwards)</returns>
        public async Task<string> ExecuteQueryAsync(string query)
        {
            // Uses the static HttpClient shared by all instances; exceptions from GetAsync, such
            // as connection failures, reach the catch in ExecuteParseQueryAsync.
            HttpResponseMessage response = await _httpClient.GetAsync(new Uri(query)).ConfigureAwait(false);
            try
            {
                // A non-success status is only logged; the body is still read and returned, so the
                // parser receives whatever the server sent back.
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                _loggingManager.StdkFrameworkLoggingApplicationHandler.Error(e);
            }

            return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Checks that the manager is initialized
        /// </summary>
        /// <returns>true if initialized, false otherwise</returns>
        private bool CheckIsInitialized()
        {
            // Logs and then throws, so this method either throws or returns true.
            if (!_isInitialized)
            {
                _loggingManager.StdkFrameworkLoggingApplicationHandler.Error(
                    "The manager is not initialized yet, the method {0} must be called first.", nameof(Initialize));

                throw new InvalidOperationException(string.Format(
                    CultureInfo.CurrentCulture,
                    "The manager is not initialized yet, the method {0} must be called first.",
                    nameof(Initialize)));
            }

            return _isInitialized;
        }

        /// <summary>
        /// Gets a series of values from scrapped data from the data result
        /// </summary>
        /// <param name="queryResult">The query result to search in</param>
        /// <param name="metricName">The metric name</param>
        /// <returns>The metrics with a matching name</returns>
        private static IEnumerable<MetricResult> GetMetricsByName(ResultData queryResult, string metricName)
        {
            // Filters lazily on each enumeration; series without a __name__ label never match
            // because their looked-up name is null.
            return queryResult.MetricResults.Where(oneMetric => GetSingleOrDefaultLabelValue(oneMetric, _METRIC_NAME_LABEL) == metricName);
        }

        /// <summary>
        /// Gets a single value from scrapped data from the data result
        /// </summary>
        /// <param name="metricResult">The result to search in</param>
        /// <returns>A single string value</returns>
        private static string GetSingleOrDefaultValue(MetricResult metricResult)
        {
            // Null input is accepted so callers can pass the result of a lookup that found
            // nothing.
            if (metricResult == null)
            {
                return null;
            }
            // Gauges carry their value in the "value" label. Other types read their single complex
            // value, e.g. one entry "42" returns "42", none returns null, and more than one makes
            // SingleOrDefault throw.
            if (metricResult.MetricType == MetricType.Gauge)
            {
                return GetSingleOrDefaultLabelValue(metricResult, _METRIC_VALUE_LABEL);
            }

            return metricResult.ComplexValues.SingleOrDefault()?.Value;
        }

        /// <summary>
        /// Gets a single value from scrapped data from the data result
        /// </summary>
        /// <param name="queryResult">The result to search in</param>
        /// <param name="metricName">The metric name</param>
        /// <returns>A single string value</returns>
        private static string GetSingleOrDefaultValue(ResultData queryResult, string metricName)
        {
            // A name that matches no series gives null, which callers turn into "Unknown" or a
            // failed parse.
            MetricResult foundMetric = GetSingleMetricByName(queryResult, metricName);

            return foundMetric == null ? null : GetSingleOrDefaultValue(foundMetric);
        }

        /// <summary>
        /// Gets a single metric from a list based on its name
        /// </summary>
        /// <param name="queryResult">The result to search in</param>
        /// <param name="metricName">The metric name</param>
        /// <returns>A single <see cref="MetricResult">metric result</see> value</returns>
        private static MetricResult GetSingleMetricByName(ResultData queryResult, string metricName)
        {
            // Returns null when no series has the name and throws InvalidOperationException when
            // two or more do. Per-device metrics that repeat a name are read through
            // GetMetricsByName or GetSingleMetricWithMatchingLabel instead.
            return queryResult.MetricResults.SingleOrDefault(oneMetric => GetSingleOrDefaultLabelValue(oneMetric, _METRIC_NAME_LABEL) == metricName);
        }

        /// <summary>
        /// Gets a single metric from a list based on its name and a label value
        /// </summary>
        /// <param name="queryResult">The result to search in</param>
        /// <param name="metricName">The metric name</param>
        /// <param name="labelName">The label name</param>
        /// <param name="labelValue">The label value</param>
        /// <returns>A single <see cref="MetricResult">metric result</see> value</returns>
        private static MetricResult GetSingleMetricWithMatchingLabel(ResultData queryResult, string metricName, string labelName, string labelValue)
        {
            // Narrows by name first, then by the extra label, e.g. two stdk_network_card_speed
            // series labelled eth0 and eth1 resolve to the first one for "eth0".
            return GetMetricsByName(queryResult, metricName).SingleOrDefault(m => GetSingleOrDefaultLabelValue(m, labelName) == labelValue);
        }

        /// <summary>
        /// Gets a label value from the metric result
        /// </summary>
        /// <param name="metricResult">The metric result to search in</param>
        /// <param name="labelName">The label name</param>
        /// <returns>The retrieved value</returns>
        private static string GetSingleOrDefaultLabelValue(MetricResult metricResult, string labelName)
        {
            // Returns null for a missing label, so a null can mean either an absent label or no
            // value.
            return !metricResult.Labels.TryGetValue(labelName, out string value) ? null : value;
        }

        /// <summary>
        /// Try parsing a metric string value into a float value
        /// </summary>
        /// <param name="representation">A metric value representation to be parsed</param>
        /// <param name="value">A <see cref="float" /> value into which the representation will be parsed</param>
        /// <returns>Whether or not parsing succeded</returns>
        private static bool TryParseFloat(string representation, out float value)
        {
            // InvariantCulture fixes '.' as the decimal separator whatever the machine locale is.
            // NumberStyles.Float allows a sign, an exponent and surrounding whitespace, e.g. "
            // 1.5e2" gives 150. Null or empty input returns false with value 0.
            return float.TryParse(representation, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Try parsing a metric string value into an int value
        /// </summary>
        /// <param name="representation">A metric value representation to be parsed</param>
        /// <param name="value">An <see cref="int" /> value into which the representation will be parsed</param>
        /// <returns>Whether or not parsing succeded</returns>
        private static bool TryParseInt(string representation, out int value)
        {
            // Same style applied to an int: a decimal point is allowed only when the fraction is
            // zero, so "7.0" gives 7, while "7.5" or null returns false with value 0.
            return int.TryParse(representation, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        #endregion Methods
    }
}
