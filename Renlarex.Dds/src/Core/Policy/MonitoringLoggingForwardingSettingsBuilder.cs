/*
 * Mutable counterpart of MonitoringLoggingForwardingSettings holding four SyslogVerbosity levels,
 * one each for middleware, security event, service and user messages. The copy constructor takes
 * all four from an existing object, and Build passes this builder to the settings constructor.
 */
using Renlarex.Config;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringLoggingForwardingSettingsBuilder
    {
        public MonitoringLoggingForwardingSettingsBuilder(
            MonitoringLoggingForwardingSettings data)
        {
            MiddlewareForwardingLevel = data.MiddlewareForwardingLevel;
            SecurityEventForwardingLevel = data.SecurityEventForwardingLevel;
            ServiceForwardingLevel = data.ServiceForwardingLevel;
            UserForwardingLevel = data.UserForwardingLevel;
        }

        /// <summary>
        /// All four levels start at the enum's default value, zero, until assigned.
        /// </summary>
        internal MonitoringLoggingForwardingSettingsBuilder()
        {
        }

        public SyslogVerbosity MiddlewareForwardingLevel { get; set; }

        public SyslogVerbosity SecurityEventForwardingLevel { get; set; }

        public SyslogVerbosity ServiceForwardingLevel { get; set; }

        public SyslogVerbosity UserForwardingLevel { get; set; }

        public MonitoringLoggingForwardingSettings Build()
            => new MonitoringLoggingForwardingSettings(this);
    }
}
