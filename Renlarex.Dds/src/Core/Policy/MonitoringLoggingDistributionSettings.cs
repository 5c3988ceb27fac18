/*
 * Holds the immutable logging-distribution part of the monitoring settings: a concurrency level, a
 * cap on historical logs, an optional data writer QoS profile name, thread settings and a
 * publication period. Instances come from a builder or from a native struct. ToNative writes each
 * value back to the native field it was read from, so a native-to-managed-to-native round trip
 * keeps all five values. Default takes the logging settings from the factory-wide default
 * distribution settings, and With makes edited copies through a builder.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using System;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringLoggingDistributionSettings : IEquatable<MonitoringLoggingDistributionSettings>
    {
        public uint ConcurrencyLevel { get; }
        /// <summary>
        /// Unsigned and copied straight to and from the native max_historical_logs field. This type
        /// applies no range check of its own.
        /// </summary>
        public uint MaxHistoricalLogs { get; }
        [Renlarex.Utility.MaybeNull]
        public string DataWriterQosProfileName { get; }
        /// <summary>
        /// Nested settings that convert themselves, both when read from native and when written to
        /// native.
        /// </summary>
        public ThreadSettings Thread { get; }
        public Omg.Dds.Core.Duration PublicationPeriod { get; }

        internal MonitoringLoggingDistributionSettings(
            MonitoringLoggingDistributionSettingsBuilder data)
        {
            this.ConcurrencyLevel = data.ConcurrencyLevel;
            this.MaxHistoricalLogs = data.MaxHistoricalLogs;
            this.DataWriterQosProfileName = data.DataWriterQosProfileName;
            // Builds the nested thread builder, so this instance stores a finished ThreadSettings.
            this.Thread = data.Thread.Build();
            this.PublicationPeriod = data.PublicationPeriod;
        }

        internal MonitoringLoggingDistributionSettings(
            ref NativeInterface.Generated.DDS_MonitoringLoggingDistributionSettings native)
        {
            this.ConcurrencyLevel = native.concurrency_level;
            this.MaxHistoricalLogs = native.max_historical_logs;
            // StringHelper turns the native string into a managed one. The property is marked
            // MaybeNull, so callers must allow a null name.
            this.DataWriterQosProfileName =
                StringHelper.FromNative(native.datawriter_qos_profile_name);

            this.Thread =
                new ThreadSettings(
                    ref native.thread);

            // The native duration goes through GlobalHelpers to become a managed Duration.
            this.PublicationPeriod =
                GlobalHelpers.FromNative(native.publication_period);
        }

        /// <summary>
        /// Not cached: each access walks the factory default chain down to LoggingSettings.
        /// </summary>
        public static MonitoringLoggingDistributionSettings Default =>
            Domain.DomainParticipantFactoryQos.Default.Monitoring.DistributionSettings.LoggingSettings;

        public MonitoringLoggingDistributionSettings With(
        Action<MonitoringLoggingDistributionSettingsBuilder> build)
        {
            // The result comes from the builder's Build after the delegate has edited the copied
            // values. This instance is unchanged.
            var data = new MonitoringLoggingDistributionSettingsBuilder(this);
            build(data);
            return data.Build();
        }

        internal void ToNative(
            ref NativeInterface.Generated.DDS_MonitoringLoggingDistributionSettings native)
        {
            // Both unsigned values are assigned directly, with no conversion or checks.
            native.concurrency_level = this.ConcurrencyLevel;
            native.max_historical_logs = this.MaxHistoricalLogs;
            StringHelper.ToNative(
                DataWriterQosProfileName,
                ref native.datawriter_qos_profile_name);

            this.Thread.ToNative(
                ref native.thread);

            GlobalHelpers.ToNative(
                this.PublicationPeriod,
                ref native.publication_period);
        }

        public override bool Equals(object other) =>
            this.Equals(other as MonitoringLoggingDistributionSettings);

        public override int GetHashCode()
        {
            // Combines exactly the five values Equals compares, so equal instances give equal hash
            // codes.
            var hash = new HashCode();
            hash.Add(this.ConcurrencyLevel);
            hash.Add(this.MaxHistoricalLogs);
            hash.Add(this.DataWriterQosProfileName);
            hash.Add(this.Thread);
            hash.Add(this.PublicationPeriod);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringLoggingDistributionSettings other)
        {
            if (other is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Every one of the five values must match. The name compares ordinally, and two nulls
            // count as equal.
            return
            this.ConcurrencyLevel == other.ConcurrencyLevel &&
            this.MaxHistoricalLogs == other.MaxHistoricalLogs &&
            this.DataWriterQosProfileName == other.DataWriterQosProfileName &&
            this.Thread.Equals(other.Thread) &&
            this.PublicationPeriod.Equals(other.PublicationPeriod);
        }

    }
}
