/*
 * Keeps one SyslogVerbosity level for each of four log sources: middleware, security events,
 * services and user code. Values cross to and from the native struct by casting between the
 * managed SyslogVerbosity enum and the native NDDS_Config_SyslogVerbosity constants, so each level
 * keeps its underlying number. Instances come from a builder, from a native struct, or from the
 * factory default reached through the telemetry data's Logs. With creates edited copies. Equality
 * and hashing cover all four levels.
 */
using Renlarex.Config;
using NativeConstants = Renlarex.Dds.NativeInterface.Generated.NDDS_Config_SyslogVerbosity;
using System;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Configures forwarding of log messages to RENLAREX Monitoring.
    /// </summary>
    /// <seealso cref="MonitoringTelemetryData"/>
    /// <seealso cref="Domain.DomainParticipantFactoryQos.Monitoring"/>
    public sealed class MonitoringLoggingForwardingSettings : IEquatable<MonitoringLoggingForwardingSettings>
    {
        /// <summary>
        /// Each level is an enum value, so the builder or native struct supplies it as is, and
        /// equality compares it by value.
        /// </summary>
        public SyslogVerbosity MiddlewareForwardingLevel { get; }

        public SyslogVerbosity SecurityEventForwardingLevel { get; }

        public SyslogVerbosity ServiceForwardingLevel { get; }

        public SyslogVerbosity UserForwardingLevel { get; }

        /// <summary>
        /// Copies the four levels from the builder one to one; enums are value types, so later
        /// builder changes don't affect this instance.
        /// </summary>
        internal MonitoringLoggingForwardingSettings(
            MonitoringLoggingForwardingSettingsBuilder data)
        {
            this.MiddlewareForwardingLevel = data.MiddlewareForwardingLevel;
            this.SecurityEventForwardingLevel = data.SecurityEventForwardingLevel;
            this.ServiceForwardingLevel = data.ServiceForwardingLevel;
            this.UserForwardingLevel = data.UserForwardingLevel;
        }

        internal MonitoringLoggingForwardingSettings(
            ref NativeInterface.Generated.DDS_MonitoringLoggingForwardingSettings native)
        {
            // Casts each native constant to SyslogVerbosity by its underlying number. A value with
            // no named member still passes through unchanged, as C# enum casts allow.
            this.MiddlewareForwardingLevel = (SyslogVerbosity)native.middleware_forwarding_level;
            this.SecurityEventForwardingLevel = (SyslogVerbosity)native.security_event_forwarding_level;
            this.ServiceForwardingLevel = (SyslogVerbosity)native.service_forwarding_level;
            this.UserForwardingLevel = (SyslogVerbosity)native.user_forwarding_level;
        }

        /// <summary>
        /// Evaluated on each access from the factory default's monitoring telemetry data, so it
        /// matches what that default holds at call time.
        /// </summary>
        public static MonitoringLoggingForwardingSettings Default =>
            Domain.DomainParticipantFactoryQos.Default.Monitoring.TelemetryData.Logs;

        public MonitoringLoggingForwardingSettings With(
            Action<MonitoringLoggingForwardingSettingsBuilder> build)
        {
            // The builder starts from these four levels, and the delegate changes only those it
            // sets before Build makes the new instance.
            var data = new MonitoringLoggingForwardingSettingsBuilder(this);
            build(data);
            return data.Build();
        }

        internal void ToNative(
            ref NativeInterface.Generated.DDS_MonitoringLoggingForwardingSettings native)
        {
            // Reverse of the native constructor: each managed level is cast back to the native
            // constant with the same underlying number.
            native.middleware_forwarding_level = (NativeConstants)this.MiddlewareForwardingLevel;
            native.security_event_forwarding_level = (NativeConstants)this.SecurityEventForwardingLevel;
            native.service_forwarding_level = (NativeConstants)this.ServiceForwardingLevel;
            native.user_forwarding_level = (NativeConstants)this.UserForwardingLevel;
        }

        public override bool Equals(object other) =>
            this.Equals(other as MonitoringLoggingForwardingSettings);

        public bool Equals(MonitoringLoggingForwardingSettings other)
        {
            if (other is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Enum Equals compares by value, so all four levels must be equal for the settings to
            // match.
            return
                this.MiddlewareForwardingLevel.Equals(other.MiddlewareForwardingLevel) &&
                this.SecurityEventForwardingLevel.Equals(other.SecurityEventForwardingLevel) &&
                this.ServiceForwardingLevel.Equals(other.ServiceForwardingLevel) &&
                this.UserForwardingLevel.Equals(other.UserForwardingLevel);
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            // Hashes the same four levels Equals checks, keeping the hash consistent with
            // equality.
            hash.Add(this.MiddlewareForwardingLevel);
            hash.Add(this.SecurityEventForwardingLevel);
            hash.Add(this.ServiceForwardingLevel);
            hash.Add(this.UserForwardingLevel);
            return hash.ToHashCode();
        }
    }
}
