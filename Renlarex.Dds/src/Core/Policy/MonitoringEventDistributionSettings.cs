/*
 * Holds the immutable event-distribution part of the monitoring settings: a concurrency level, an
 * optional data writer QoS profile name, thread settings and a publication period. It converts the
 * same way in both directions, from a builder or a native struct and back to native through
 * ToNative. Each field is copied one to one, except the thread settings, which convert themselves,
 * and the duration, which goes through GlobalHelpers. Default reads the event settings from the
 * factory-wide default distribution settings.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using System;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringEventDistributionSettings : IEquatable<MonitoringEventDistributionSettings>
    {
        /// <summary>
        /// Unsigned, so it can't hold a negative count. It is copied to and from the native field
        /// with no conversion.
        /// </summary>
        public uint ConcurrencyLevel { get; }
        [Renlarex.Utility.MaybeNull]
        public string DataWriterQosProfileName { get; }
        public ThreadSettings Thread { get; }
        /// <summary>
        /// Converted to and from the native duration by GlobalHelpers in both directions.
        /// </summary>
        public Omg.Dds.Core.Duration PublicationPeriod { get; }

        internal MonitoringEventDistributionSettings(
            MonitoringEventDistributionSettingsBuilder data)
        {
            this.ConcurrencyLevel = data.ConcurrencyLevel;
            this.DataWriterQosProfileName = data.DataWriterQosProfileName;
            // The nested thread builder is built here, so the instance holds finished
            // ThreadSettings.
            this.Thread = data.Thread.Build();
            this.PublicationPeriod = data.PublicationPeriod;
        }

        internal MonitoringEventDistributionSettings(
            ref NativeInterface.Generated.DDS_MonitoringEventDistributionSettings native)
        {
            this.ConcurrencyLevel = native.concurrency_level;
            // A null native string gives a null name; the MaybeNull mark above allows for that.
            this.DataWriterQosProfileName =
                StringHelper.FromNative(native.datawriter_qos_profile_name);

            this.Thread =
                new ThreadSettings(
                    ref native.thread);

            this.PublicationPeriod =
                GlobalHelpers.FromNative(native.publication_period);
        }

        /// <summary>
        /// Evaluated on every access by walking the factory default down to its event settings.
        /// </summary>
        public static MonitoringEventDistributionSettings Default =>
            Domain.DomainParticipantFactoryQos.Default.Monitoring.DistributionSettings.EventSettings;

        public MonitoringEventDistributionSettings With(
        Action<MonitoringEventDistributionSettingsBuilder> build)
        {
            // Seeds the builder with this instance's values, so the delegate only needs to change
            // what differs.
            var data = new MonitoringEventDistributionSettingsBuilder(this);
            build(data);
            return data.Build();
        }

        internal void ToNative(
            ref NativeInterface.Generated.DDS_MonitoringEventDistributionSettings native)
        {
            // Writes into the native struct field by field, with the same pairing the native
            // constructor reads.
            native.concurrency_level = this.ConcurrencyLevel;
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
            this.Equals(other as MonitoringEventDistributionSettings);

        public override int GetHashCode()
        {
            var hash = new HashCode();
            // Covers the four values Equals compares, so equal instances hash alike.
            hash.Add(this.ConcurrencyLevel);
            hash.Add(this.DataWriterQosProfileName);
            hash.Add(this.Thread);
            hash.Add(this.PublicationPeriod);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringEventDistributionSettings other)
        {
            if (other is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Duration and thread settings compare through their own Equals. The name compares
            // ordinally, and null equals null.
            return
            this.ConcurrencyLevel == other.ConcurrencyLevel &&
            this.DataWriterQosProfileName == other.DataWriterQosProfileName &&
            this.Thread.Equals(other.Thread) &&
            this.PublicationPeriod.Equals(other.PublicationPeriod);
        }

    }
}
