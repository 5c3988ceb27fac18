namespace DradeZa.Calvilia.Distributed.Monitoring.Metrics
{
    /// <summary>
    /// Every value here is a const, so C# copies it into each assembly that uses it at compile
    /// time. After changing a value, rebuild every consumer, or they keep querying the old name.
    /// Renaming a metric also splits its history, because series already stored under the old name
    /// will not match the new one.
    /// </summary>
    public static class MetricNames
    {
        /// <summary>
        /// Needs to be formated with search term. Like:
        /// 
        /// $"{{__name__=~\"$[metrics]\",${MetricNames.HOSTNAME_SEARCH}}}";
        /// </summary>
        public const string INFO_QUERY = "{__name__=~\"$[metrics]\",$[label_search]}";

        /// <summary>
        /// Needs to be formated with replace before Hostname have to be replaced.
        /// </summary>
        public const string HOSTNAME_SEARCH = "hostname=~\"$[hostname]\"";

        /// <summary>
        /// Not part of any join below, so the group queries never return it. Query it by name.
        /// </summary>
        public const string AGENT_PLUGINS_EXCEPTIONS = "calvilia_agent_plugins_exceptions";

        /// <summary>
        /// Label with current Username
        /// </summary>
        public const string USERDETAILS_USERS_NAME = "calvilia_userdetails_logged_users";

        /// <summary>
        /// Label with host machine name
        /// </summary>
        public const string DEPLOYMENT_MACHINE_NAME = "calvilia_deployment_machine_name";
        /// <summary>
        /// Label with OS version
        /// </summary>
        public const string DEPLOYMENT_OS_VERSION = "calvilia_deployment_os_version";

        /// <summary>
        /// Label with number of cpu usage
        /// </summary>
        public const string HARDWARE_CPU_USAGE = "calvilia_hardware_cpu_usage";

        /// <summary>
        /// Label with Number of the GPU usage memory usage by all gpus.
        /// </summary>
        public const string HARDWARE_GPU_USAGE = "calvilia_hardware_gpu_usage";

        /// <summary>
        /// Label with Total memory in MB
        /// </summary>
        public const string HARDWARE_TOTAL_MEMORY = "calvilia_hardware_total_memory";

        /// <summary>
        /// Label with Total memory available in MB
        /// </summary>
        public const string HARDWARE_AVAILABLE_MEMORY = "calvilia_hardware_available_memory";

        /// <summary>
        /// Label with Total storage in MB
        /// </summary>
        public const string HARDWARE_DRIVE_TOTAL_SPACE = "calvilia_hardware_drive_total_space";

        /// <summary>
        /// Label with Total storage available in MB
        /// </summary>
        public const string HARDWARE_DRIVE_AVAILABLE_SPACE = "calvilia_hardware_drive_available_space";

        /// <summary>
        /// Label with Total storage available in %
        /// </summary>
        public const string HARDWARE_DRIVE_AVAILABLE_SPACE_PERCENT = "calvilia_hardware_drive_available_space_percent";

        /// <summary>
        /// Number of Read and write transfers to and from the disk /s.
        /// </summary>
        public const string HARDWARE_HDD_USAGE = "calvilia_hardware_physical_disk_usage";

        /// <summary>
        /// If the PC has no Batteries the String returned is N/A.
        /// </summary>
        public const string HARDWARE_BATTERY_STATUS = "calvilia_hardware_battery_status";
        /// <summary>
        /// If the PC has no Batteries the value returned is -1
        /// </summary>
        public const string HARDWARE_BATTERY_PERCENTAGE = "calvilia_hardware_battery_percentage";

        /// <summary>
        /// The status of the webpage as 0,1,2.
        /// </summary>
        public const string WEBSITE_STATUS = "calvilia_website_status";

        /// <summary>
        /// The amount of time from the beginning of the request to the end of the response. in ms
        /// </summary>
        public const string WEBSITE_RESPONSE_TIME = "calvilia_website_response_time";

        /// <summary>
        /// Total requests made. after restart it is reset to 0.
        /// </summary>
        public const string WEBSITE_TOTAL_REQUESTS = "calvilia_website_total_requests";

        /// <summary>
        /// Total successful requests made. after restart it is reset to 0.
        /// </summary>
        public const string WEBSITE_SUCCESS_REQUESTS = "calvilia_website_success_requests";

        #region Network Endpoints

        /// <summary>
        /// Name of the computer in full DNS notation.
        /// </summary>
        public const string NETWORK_COMPUTER_NAME = "calvilia_network_computer_name";

        /// <summary>
        /// 0 =  "Disconnected",
        /// 1 = "Local only connectivity",
        /// 2 = "Constrained Internet access",
        /// 3 = "Internet access",
        /// 4 = "Unknown connectivity",
        /// </summary>
        public const string NETWORK_CONNECTED = "calvilia_network_connected";

        /// <summary>
        /// Name of the Network card in full DNS notation.
        /// </summary>
        public const string NETWORK_CARD = "calvilia_network_card";

        /// <summary>
        /// Data in MB 
        /// </summary>
        public const string NETWORK_CARD_USAGE = "calvilia_network_card_usage";

        /// <summary>
        ///  0 = "Up",
        ///  1 = "Down",
        ///  2 = "Testing",
        ///  3 = "Unknown",
        ///  4 = "Dormant",
        ///  5 = "NotPresent",
        ///  6 = "LowerLayerDown"
        /// </summary>
        public const string NETWORK_CARD_STATUS = "calvilia_network_card_status";

        /// <summary>
        /// Describles the network card
        /// </summary>
        public const string NETWORK_CARD_DESCRIPTION = "calvilia_network_card_description";

        /// <summary>
        /// 0 = "Disconnected",
        /// 1 = "LocalOnlyConnectivity",
        /// 2 = "ConstrainedInternetAccess",
        /// 3 = "InternetAccess",
        /// 4 = "UnknownConnectivity"
        /// </summary>
        public const string NETWORK_CARD_CONNECTION_STATE = "calvilia_network_card_connection_state";

        /// <summary>
        /// Data in MBps
        /// </summary>
        public const string NETWORK_CARD_SPEED = "calvilia_network_card_speed";

        /// <summary>
        /// IP addresses of the network card in full DNS notation.
        /// </summary>
        public const string NETWORK_CARD_IP_ADDRESSES = "calvilia_network_card_ip_addresses";

        #endregion

        #region Disk drives 

        /// <summary>
        /// The Status is Healthy = 0, Warning = 1, Unhealthy = 2
        /// </summary>
        public const string DISK_DRIVE_OVERALL_STATUS = "calvilia_disk_drive_overall_status";

        /// <summary>
        /// Every name in this catalogue uses only lowercase letters, digits and underscores. That
        /// lets the joins drop them into a regex without escaping. A new name with characters such
        /// as "." or "+" would change what the joined pattern matches.
        /// </summary>
        public const string NVME_DISK_DRIVE_CRITICAL_WARNING = "calvilia_nvme_disk_drive_critical_warning";

        public const string NVME_DISK_DRIVE_TEMPERATURE = "calvilia_nvme_disk_drive_temperature";

        public const string NVME_DISK_DRIVE_AVAILABLE_SPARE = "calvilia_nvme_disk_drive_available_spare";

        /// <summary>
        /// The stored name ends in "_thresold", not "_threshold". Queries must use this constant
        /// rather than retyping the name, or they will match nothing.
        /// </summary>
        public const string NVME_DISK_DRIVE_AVAILABLE_SPARE_THRESHOLD = "calvilia_nvme_disk_drive_available_spare_thresold";

        public const string NVME_DISK_DRIVE_PERCENTAGE_USED = "calvilia_nvme_disk_drive_percentage_used";

        /// <summary>
        /// None of the NVMe names appear in any join below. Build any query over them from these
        /// constants directly.
        /// </summary>
        public const string NVME_DISK_DRIVE_DATA_UNITS_READ = "calvilia_nvme_disk_drive_data_units_read";

        public const string NVME_DISK_DRIVE_DATA_UNITS_WRITTEN = "calvilia_nvme_disk_drive_data_units_written";

        public const string NVME_DISK_DRIVE_HOST_READ_COMMANDS = "calvilia_nvme_disk_drive_host_read_commands";

        public const string NVME_DISK_DRIVE_HOST_WRITE_COMMANDS = "calvilia_nvme_disk_drive_host_write_commands";

        public const string NVME_DISK_DRIVE_CONTROLLER_BUSY_TIME = "calvilia_nvme_disk_drive_controller_busy_time";

        public const string NVME_DISK_DRIVE_POWER_CYCLES = "calvilia_nvme_disk_drive_power_cycles";

        public const string NVME_DISK_DRIVE_POWER_ON_HOURS = "calvilia_nvme_disk_drive_power_on_hours";

        public const string NVME_DISK_DRIVE_UNSAFE_SHUTDOWNS = "calvilia_nvme_disk_drive_unsafe_shutdowns";

        public const string NVME_DISK_DRIVE_MEDIA_DATA_INTEGRITY_ERRORS = "calvilia_nvme_disk_drive_media_data_integrity_errors";

        public const string NVME_DISK_DRIVE_NUMBER_ERRORS_LOG_ENTRIES = "calvilia_nvme_disk_drive_number_errors_log_entries";

        /// <summary>
        /// The warning-time and critical-time names differ only in their second word. Keep them
        /// distinct, because a pattern written as
        /// "calvilia_nvme_disk_drive_.*composite_temperature_time" matches both.
        /// </summary>
        public const string NVME_DISK_DRIVE_WARNING_COMPOSITE_TEMPERATURE_TIME = "calvilia_nvme_disk_drive_warning_composite_temperature_time";

        public const string NVME_DISK_DRIVE_CRITICAL_COMPOSITE_TEMPERATURE_TIME = "calvilia_nvme_disk_drive_critical_composite_temperature_time";

        #endregion

        #region Network endpoint connectivity
        /// <summary>
        /// The unit is part of the stored name ("_ms"). Changing the unit of the value means
        /// changing the name, or old and new samples get mixed in one series.
        /// </summary>
        public const string NETWORK_ENDPOINT_CONNECTIVITY_PINGDELAY = "calvilia_network_endpoint_connectivity_pingdelay_ms";

        public const string NETWORK_ENDPOINT_CONNECTIVITY_NUMBER_OF_HOPS = "calvilia_network_endpoint_connectivity_number_of_hops";

        /// <summary>
        /// The stored name ends in "_percentage", so the value is a percentage even though the
        /// constant name leaves that out.
        /// </summary>
        public const string NETWORK_ENDPOINT_CONNECTIVITY_PACKET_ERRORS = "calvilia_network_endpoint_connectivity_packet_errors_percentage";

        public const string NETWORK_ENDPOINT_CONNECTIVITY_STATUS = "calvilia_network_endpoint_connectivity_status";

        public const string NETWORK_ENDPOINT_CONNECTIVITY_IP_ADDRESS = "calvilia_network_endpoint_connectivity_ip_address";
        #endregion

        /// <summary>
        /// Both heartbeat names share the prefix "calvilia_application_heartbeat_". An unanchored
        /// pattern on that prefix returns both the numeric and the text timestamp.
        /// </summary>
        public const string APPLICATION_HEARTBEAT_TIMESTAMP = "calvilia_application_heartbeat_timestamp";

        /// <summary>
        /// Paired with APPLICATION_HEARTBEAT_TIMESTAMP in HeartbeatMetricsJoin. Adding or removing
        /// either one changes what heartbeat searches return.
        /// </summary>
        public const string APPLICATION_HEARTBEAT_TEXT_TIMESTAMP = "calvilia_application_heartbeat_text_timestamp";

        #region PostgreSQL related metrics
        /// <summary>
        /// The eight postgres node names below form PostgresReplicationJoin. A new node metric
        /// appears in replication searches only if it is also added there.
        /// </summary>
        public const string POSTGRES_NODE_HOSTNAME = "calvilia_postgres_node_hostname";

        public const string POSTGRES_NODE_PORT = "calvilia_postgres_node_port";

        /// <summary>
        /// POSTGRES_NODE_STATUS and POSTGRES_NODE_STATUS_NAME are separate series. One name is the
        /// other plus "_name", so a pattern on the shorter one without an end anchor matches both.
        /// </summary>
        public const string POSTGRES_NODE_STATUS = "calvilia_postgres_node_status";

        public const string POSTGRES_NODE_WEIGHT = "calvilia_postgres_node_weight";

        public const string POSTGRES_NODE_STATUS_NAME = "calvilia_postgres_node_status_name";

        public const string POSTGRES_NODE_BACKEND_ROLE = "calvilia_postgres_node_backend_role";

        public const string POSTGRES_NODE_REPLICATION_DELAY = "calvilia_postgres_node_replication_delay";

        public const string POSTGRES_NODE_LAST_STATUS_CHANGE = "calvilia_postgres_node_last_status_change";
        #endregion

        #region PgPool Metrics

        /// <summary>
        /// Not in PgPoolJoin or WatchdogJoin, so group searches for the pool never include it.
        /// </summary>
        public const string PGPOOL_VM_STATUS = "calvilia_pgpool_vm_status";

        public const string PGPOOL_SERVICE_STATUS = "calvilia_pgpool_service_status";

        /// <summary>
        /// Kept apart from PGPOOL_SERVICE_STATUS by the "text_" infix. Neither name is in a join.
        /// </summary>
        public const string PGPOOL_TEXT_SERVICE_STATUS = "calvilia_pgpool_text_service_status";

        /// <summary>
        /// The watchdog names start with "calvilia_watchdog_", not "calvilia_pgpool_". A prefix
        /// search for pgpool metrics does not find them.
        /// </summary>
        public const string WATCHDOG_QUORUM_STATE = "calvilia_watchdog_quorum_state";

        public const string WATCHDOG_NODE_COUNT = "calvilia_watchdog_node_count";

        public const string WATCHDOG_REMOTE_NODES = "calvilia_watchdog_remote_nodes";

        public const string WATCHDOG_ALIVE_REMOTE_NODES = "calvilia_watchdog_alive_remote_nodes";

        public const string WATCHDOG_MASTER_HOSTNAME = "calvilia_watchdog_master_hostname";

        public const string WATCHDOG_MASTER_NODE_NAME = "calvilia_watchdog_master_node_name";

        /// <summary>
        /// The pgpool node names below make up PgPoolJoin. Keep this list and that join in step.
        /// </summary>
        public const string PGPOOL_NODE_NAME = "calvilia_pgpool_node_name";
        
        public const string PGPOOL_NODE_HOSTNAME = "calvilia_pgpool_node_hostname";

        public const string PGPOOL_NODE_DELEGATE_IP = "calvilia_pgpool_node_delegate_ip";

        public const string PGPOOL_NODE_PORT = "calvilia_pgpool_node_port";

        public const string PGPOOL_NODE_WATCHDOG_PORT = "calvilia_pgpool_node_watchdog_port";

        public const string PGPOOL_NODE_PRIORITY = "calvilia_pgpool_node_priority";

        /// <summary>
        /// Like the postgres pair, PGPOOL_NODE_STATUS is a prefix of PGPOOL_NODE_STATUS_NAME.
        /// Anchor patterns that should match only one of them.
        /// </summary>
        public const string PGPOOL_NODE_STATUS = "calvilia_pgpool_node_status";

        public const string PGPOOL_NODE_STATUS_NAME = "calvilia_pgpool_node_status_name";

        #endregion

        #region Complete Join - Queries
        /// <summary>
        /// Use Joined UserdetailsMetrics to find them in Prometheus. Like: metricsMetricNames.UserdetailsMetrics
        /// </summary>
        public static string UserDetailsMetricsJoin => string.Join("|", USERDETAILS_USERS_NAME);

        /// <summary>
        /// Use Joined DeploymentMetrics to find them in Prometheus. Like {__name__=~"metrics"}
        /// </summary>
        public static string DeploymentMetricsJoin => string.Join("|", DEPLOYMENT_MACHINE_NAME, USERDETAILS_USERS_NAME, DEPLOYMENT_OS_VERSION);

        /// <summary>
        /// Use Joined HardwareMetrics to find them in Prometheus. Like {__name__=~"metrics"}
        /// </summary>
        public static string HardwareMetricsJoin => string.Join("|", HARDWARE_CPU_USAGE, HARDWARE_GPU_USAGE, HARDWARE_TOTAL_MEMORY, HARDWARE_AVAILABLE_MEMORY, HARDWARE_DRIVE_TOTAL_SPACE, HARDWARE_DRIVE_AVAILABLE_SPACE, HARDWARE_DRIVE_AVAILABLE_SPACE_PERCENT, HARDWARE_HDD_USAGE, HARDWARE_BATTERY_STATUS, HARDWARE_BATTERY_PERCENTAGE);

        /// <summary>
        /// Use Joined WebsiteConnectivityMetrics to find them in Prometheus. Like {__name__=~"metrics"}
        /// </summary>
        public static string WebsiteConnectivityMetricsJoin => string.Join("|", WEBSITE_STATUS, WEBSITE_RESPONSE_TIME, WEBSITE_TOTAL_REQUESTS, WEBSITE_SUCCESS_REQUESTS);

        /// <summary>
        /// Use Joined NetworkMetrics to find them in Prometheus. Like {__name__=~"metrics"}
        /// </summary>
        public static string NetworkEndpointMetricsJoin => string.Join("|", NETWORK_COMPUTER_NAME,
                    NETWORK_CONNECTED,
                    NETWORK_CARD,
                    NETWORK_CARD_USAGE,
                    NETWORK_CARD_STATUS,
                    NETWORK_CARD_CONNECTION_STATE,
                    NETWORK_CARD_SPEED,
                    NETWORK_CARD_IP_ADDRESSES,
                    NETWORK_CARD_DESCRIPTION);

        /// <summary>
        /// Use Joined NetworkConnectivityMetrics to find them in Prometheus. Like {__name__=~"metrics"}
        /// </summary>
        public static string NetworkEndpointConnectivityMetricsJoin => string.Join("|",
            NETWORK_ENDPOINT_CONNECTIVITY_PINGDELAY,
            NETWORK_ENDPOINT_CONNECTIVITY_NUMBER_OF_HOPS,
            NETWORK_ENDPOINT_CONNECTIVITY_PACKET_ERRORS,
            NETWORK_ENDPOINT_CONNECTIVITY_STATUS,
            NETWORK_ENDPOINT_CONNECTIVITY_IP_ADDRESS);

        /// <summary>
        /// Use Joined HeartbeatMetrics to find them in Prometheus. Like {__name__=~"metrics"}
        /// </summary>
        public static string HeartbeatMetricsJoin => string.Join("|",
                    APPLICATION_HEARTBEAT_TIMESTAMP,
                    APPLICATION_HEARTBEAT_TEXT_TIMESTAMP);

        /// <summary>
        /// Built the same way as the other joins. Each access runs string.Join again and returns a
        /// new string, so cache the result in hot paths. Names are joined with "|" so the result
        /// can fill $[metrics] in INFO_QUERY as a regex alternation for __name__=~. The order only
        /// affects the text, not which series match.
        /// </summary>
        public static string PostgresReplicationJoin => string.Join("|",
            POSTGRES_NODE_HOSTNAME,
            POSTGRES_NODE_PORT,
            POSTGRES_NODE_STATUS,
            POSTGRES_NODE_WEIGHT,
            POSTGRES_NODE_STATUS_NAME,
            POSTGRES_NODE_BACKEND_ROLE,
            POSTGRES_NODE_REPLICATION_DELAY,
            POSTGRES_NODE_LAST_STATUS_CHANGE);

        /// <summary>
        /// Watchdog names get their own group, apart from PgPoolJoin. A search for pool nodes
        /// therefore does not return quorum and master data unless both groups are combined.
        /// </summary>
        public static string WatchdogJoin => string.Join("|",
            WATCHDOG_QUORUM_STATE,
            WATCHDOG_NODE_COUNT,
            WATCHDOG_REMOTE_NODES,
            WATCHDOG_ALIVE_REMOTE_NODES,
            WATCHDOG_MASTER_HOSTNAME,
            WATCHDOG_MASTER_NODE_NAME);

        /// <summary>
        /// Only the per-node PgPool names are joined here. PGPOOL_VM_STATUS, PGPOOL_SERVICE_STATUS
        /// and PGPOOL_TEXT_SERVICE_STATUS are not in this alternation, so a query built from it
        /// will not return them.
        /// </summary>
        public static string PgPoolJoin => string.Join("|",
            PGPOOL_NODE_NAME,
            PGPOOL_NODE_HOSTNAME,
            PGPOOL_NODE_DELEGATE_IP,
            PGPOOL_NODE_PORT,
            PGPOOL_NODE_WATCHDOG_PORT,
            PGPOOL_NODE_PRIORITY,
            PGPOOL_NODE_STATUS,
            PGPOOL_NODE_STATUS_NAME);
        #endregion
    }
}
