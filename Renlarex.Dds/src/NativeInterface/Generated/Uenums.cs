using System.CodeDom.Compiler;

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0162 // Unreachable code left over from templating
#pragma warning disable CS0168 // Variable declared but not used in this inline cleanup block
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
namespace Renlarex.Dds.NativeInterface.Generated {
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Config_LogCategory : int {
        NDDS_CONFIG_LOG_CATEGORY_PLATFORM = 0,
        NDDS_CONFIG_LOG_CATEGORY_COMMUNICATION = 1,
        NDDS_CONFIG_LOG_CATEGORY_DATABASE = 2,
        NDDS_CONFIG_LOG_CATEGORY_ENTITIES = 3,
        NDDS_CONFIG_LOG_CATEGORY_API = 4,
        NDDS_CONFIG_LOG_CATEGORY_DISCOVERY = 5,
        NDDS_CONFIG_LOG_CATEGORY_SECURITY = 6,
        NDDS_CONFIG_LOG_CATEGORY_USER = 7,
        NDDS_CONFIG_LOG_CATEGORY_ALL = 8,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Config_LogFacility : int {
        NDDS_CONFIG_LOG_FACILITY_USER = 1,
        NDDS_CONFIG_LOG_FACILITY_SECURITY_EVENT = 10,
        NDDS_CONFIG_LOG_FACILITY_SERVICE = 22,
        NDDS_CONFIG_LOG_FACILITY_MIDDLEWARE = 23,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Config_LogLevel : int {
        NDDS_CONFIG_LOG_LEVEL_FATAL_ERROR = 0,
        NDDS_CONFIG_LOG_LEVEL_ERROR = 1,
        NDDS_CONFIG_LOG_LEVEL_WARNING = 2,
        NDDS_CONFIG_LOG_LEVEL_STATUS_LOCAL = 3,
        NDDS_CONFIG_LOG_LEVEL_STATUS_REMOTE = 4,
        NDDS_CONFIG_LOG_LEVEL_DEBUG = 5,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Config_LogPrintFormat : int {
        NDDS_CONFIG_LOG_PRINT_FORMAT_DEFAULT = 0,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Config_LogService : int {
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_SERVICE_PERSISTENCE = 0,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_SERVICE_QUEUING = 1,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_SERVICE_ROUTING = 2,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_SERVICE_RECORDING = 3,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_SERVICE_WEB_INTEGRATION = 4,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_SERVICE_COLLECTOR = 5,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_SERVICE_CLOUD_DISCOVERY = 6,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_SERVICE_ALL = 7,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Config_LogVerbosity : int {
        NDDS_CONFIG_LOG_VERBOSITY_SILENT = 0,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_VERBOSITY_ERROR = 1,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_VERBOSITY_WARNING = 2,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_VERBOSITY_STATUS_ALL = 3,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_VERBOSITY_STATUS_LOCAL = 4,
        UNKNOWN_VALUE_NDDS_CONFIG_LOG_VERBOSITY_STATUS_REMOTE = 5,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Config_LoggerMode : int {
        NDDS_CONFIG_LOGGER_MODE_DEFAULT = 0,
        NDDS_CONFIG_LOGGER_MODE_DISABLE_STANDARD_DEVICES = 1,
        NDDS_CONFIG_LOGGER_MODE_DISABLE_ADVANCED_LOGGING = 2,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Config_SyslogVerbosity : int {
        NDDS_CONFIG_SYSLOG_VERBOSITY_SILENT = 0,
        NDDS_CONFIG_SYSLOG_VERBOSITY_ERROR = 1,
        UNKNOWN_VALUE_NDDS_CONFIG_SYSLOG_VERBOSITY_WARNING = 2,
        UNKNOWN_VALUE_NDDS_CONFIG_SYSLOG_VERBOSITY_STATUS_ALL = 3,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Utility_HeapMonitoringSnapshotContentFormat : int {
        NDDS_UTILITY_HEAP_MONITORING_SNAPSHOT_CONTENT_FORMAT_ALLOCATION_SUMMARY = 0,
        NDDS_UTILITY_HEAP_MONITORING_SNAPSHOT_CONTENT_FORMAT_ALLOCATION_LIST = 1,
        NDDS_UTILITY_HEAP_MONITORING_SNAPSHOT_CONTENT_FORMAT_ALLOCATION_TRACES_AND_KEYS = 2,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum NDDS_Utility_HeapMonitoringSnapshotOutputFormat : int {
        UNKNOWN_VALUE_NDDS_UTILITY_HEAP_MONITORING_SNAPSHOT_OUTPUT_FORMAT_STANDARD = 0,
        UNKNOWN_VALUE_NDDS_UTILITY_HEAP_MONITORING_SNAPSHOT_OUTPUT_FORMAT_COMPRESSED = 1,
    }
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum PRESInstanceStateConsistencyKind : int {
        PRES_NO_RECOVER_INSTANCE_STATE_CONSISTENCY = 0,
        PRES_RECOVER_INSTANCE_STATE_CONSISTENCY = 1,
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
#pragma warning restore CS0168 // Variable declared but not used in this inline cleanup block
#pragma warning restore CS0162 // Unreachable code left over from templating
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
