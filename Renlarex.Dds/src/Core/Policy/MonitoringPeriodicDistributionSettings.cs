/*
 * Holds the immutable periodic-distribution settings of monitoring: an optional data writer QoS
 * profile name, thread settings and a polling period. It follows the same pattern as the event and
 * logging settings: it is built from a builder or a native struct, written back with ToNative, and
 * edited through With. Default walks the factory-wide default to its periodic settings. Unlike the
 * other two, it has no concurrency level and uses a polling period instead of a publication
 * period.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using System;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringPeriodicDistributionSettings : IEquatable<MonitoringPeriodicDistributionSettings>
    {
        [Renlarex.Utility.MaybeNull]
        public string DataWriterQosProfileName { get; }
        public ThreadSettings Thread { get; }
        /// <summary>
        /// Converted between managed and native durations by GlobalHelpers in both directions.
        /// </summary>
        public Omg.Dds.Core.Duration PollingPeriod { get; }

        internal MonitoringPeriodicDistributionSettings(
            MonitoringPeriodicDistributionSettingsBuilder data)
        {
            this.DataWriterQosProfileName = data.DataWriterQosProfileName;
            // Builds the nested thread builder, so the instance stores finished ThreadSettings.
            this.Thread = data.Thread.Build();
            this.PollingPeriod = data.PollingPeriod;
        }

        internal MonitoringPeriodicDistributionSettings(ref
        NativeInterface.Generated.DDS_MonitoringPeriodicDistributionSettings native)
        {
            // The native string becomes a managed string and may be null, as the MaybeNull mark
            // allows.
            this.DataWriterQosProfileName =
                StringHelper.FromNative(native.datawriter_qos_profile_name);
            this.Thread =
                new ThreadSettings(ref native.thread);
            this.PollingPeriod =
                GlobalHelpers.FromNative(native.polling_period);
        }

        /// <summary>
        /// Read again on every access, not cached.
        /// </summary>
        public static MonitoringPeriodicDistributionSettings Default =>
            Domain.DomainParticipantFactoryQos.Default.Monitoring.DistributionSettings.PeriodicSettings;

        public MonitoringPeriodicDistributionSettings With(
        Action<MonitoringPeriodicDistributionSettingsBuilder> build)
        {
            // Seeds the builder from this instance, so fields the delegate leaves alone keep their
            // current values.
            var data = new MonitoringPeriodicDistributionSettingsBuilder(this);
            build(data);
            return data.Build();
        }

        internal void ToNative(
            ref NativeInterface.Generated.DDS_MonitoringPeriodicDistributionSettings native)
        {
            // Writes the three values into the caller's native struct, each to the field the
            // native constructor reads it from.
            StringHelper.ToNative(
            DataWriterQosProfileName,
                ref native.datawriter_qos_profile_name);
            this.Thread.ToNative(
                ref native.thread);
            GlobalHelpers.ToNative(
                this.PollingPeriod,
                ref native.polling_period);
        }

        public override bool Equals(object other) =>
        this.Equals(other as MonitoringPeriodicDistributionSettings);

        public override int GetHashCode()
        {
            var hash = new HashCode();
            // Hashes the same three values Equals compares.
            hash.Add(this.DataWriterQosProfileName);
            hash.Add(this.Thread);
            hash.Add(this.PollingPeriod);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringPeriodicDistributionSettings other)
        {
            if (other is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The name compares ordinally, with null equal to null. Thread settings and polling
            // period compare through their own Equals.
            return
            this.DataWriterQosProfileName == other.DataWriterQosProfileName &&
            this.Thread.Equals(other.Thread) &&
            this.PollingPeriod.Equals(other.PollingPeriod);
        }
    }
}
