/*
 * Holds one immutable set of monitoring distribution settings: a publisher QoS profile name plus
 * four nested groups for the dedicated participant, periodic, event and logging settings. An
 * instance is filled either from a builder, by building each nested builder, or from a native
 * struct, by wrapping each nested native struct. ToNative writes the same five parts back into a
 * caller-supplied native struct. With copies the values into a builder so one can be changed, and
 * Equals and GetHashCode both cover all five parts, so separately built instances with the same
 * values compare equal.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using System;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringDistributionSettings : IEquatable<MonitoringDistributionSettings>
    {
        /// <summary>
        /// May be null. Equals compares it with string ==, so two nulls match and a null never
        /// matches a non-null name.
        /// </summary>
        [Renlarex.Utility.MaybeNull]
        public string PublisherQosProfileName { get; }
        public MonitoringDedicatedParticipantSettings DedicatedParticipant { get; }
        public MonitoringPeriodicDistributionSettings PeriodicSettings { get; }
        public MonitoringEventDistributionSettings EventSettings { get; }
        public MonitoringLoggingDistributionSettings LoggingSettings { get; }

        /// <summary>
        /// Each nested builder is turned into its finished settings object through its own Build,
        /// so this instance never holds builders.
        /// </summary>
        internal MonitoringDistributionSettings(
            MonitoringDistributionSettingsBuilder data)
        {
            this.PublisherQosProfileName = data.PublisherQosProfileName;
            this.DedicatedParticipant = data.DedicatedParticipant.Build();
            this.LoggingSettings = data.LoggingSettings.Build();
            this.EventSettings = data.EventSettings.Build();
            this.PeriodicSettings = data.PeriodicSettings.Build();
        }

        /// <summary>
        /// The struct is taken by ref, so it is read in place rather than copied whole. The name
        /// becomes a managed string, and each nested native struct goes to the matching nested
        /// type's converting constructor.
        /// </summary>
        internal MonitoringDistributionSettings(
            ref NativeInterface.Generated.DDS_MonitoringDistributionSettings native)
        {
            this.PublisherQosProfileName =
                StringHelper.FromNative(native.publisher_qos_profile_name);

            this.DedicatedParticipant =
                new MonitoringDedicatedParticipantSettings(
                    ref native.dedicated_participant);

            this.LoggingSettings =
                new MonitoringLoggingDistributionSettings(
                    ref native.logging_settings);

            this.EventSettings =
                new MonitoringEventDistributionSettings(
                    ref native.event_settings);

            this.PeriodicSettings =
                new MonitoringPeriodicDistributionSettings(
                    ref native.periodic_settings);
        }

        /// <summary>
        /// Expression-bodied, so it is looked up again from the factory default on every access
        /// rather than stored here.
        /// </summary>
        public static MonitoringDistributionSettings Default =>
            Domain.DomainParticipantFactoryQos.Default.Monitoring.DistributionSettings;

        /// <summary>
        /// The builder starts from this instance's values, the delegate edits it, and the builder's
        /// Build gives the result. This instance keeps its get-only values.
        /// </summary>
        public MonitoringDistributionSettings With(
        Action<MonitoringDistributionSettingsBuilder> build)
        {
            var data = new MonitoringDistributionSettingsBuilder(this);
            build(data);
            return data.Build();
        }

        /// <summary>
        /// Writes into the struct the caller passes by ref, one part at a time, with each nested
        /// group filling its own nested native field.
        /// </summary>
        internal void ToNative(
            ref NativeInterface.Generated.DDS_MonitoringDistributionSettings native)
        {
            StringHelper.ToNative(
                PublisherQosProfileName,
                ref native.publisher_qos_profile_name);

            this.DedicatedParticipant.ToNative(
                ref native.dedicated_participant);

            this.LoggingSettings.ToNative(
                ref native.logging_settings);

            this.EventSettings.ToNative(
                ref native.event_settings);

            this.PeriodicSettings.ToNative(
                ref native.periodic_settings);
        }

        /// <summary>
        /// An argument of another type becomes null through as, and the typed Equals turns null
        /// into false.
        /// </summary>
        public override bool Equals(object other) =>
            this.Equals(other as MonitoringDistributionSettings);

        /// <summary>
        /// Hashes the same five values that Equals compares, so equal instances get equal hashes as
        /// long as each nested type hashes consistently with its own Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(this.PublisherQosProfileName);
            hash.Add(this.DedicatedParticipant);
            hash.Add(this.EventSettings);
            hash.Add(this.LoggingSettings);
            hash.Add(this.PeriodicSettings);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringDistributionSettings other)
        {
            if (other is null)
            {
                return false;
            }

            // Skips the field comparisons when both references point to the same object.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The name compares ordinally through ==, and the nested groups compare through their
            // own Equals. && stops at the first mismatch.
            return
            this.PublisherQosProfileName == other.PublisherQosProfileName &&
            this.DedicatedParticipant.Equals(other.DedicatedParticipant) &&
            this.LoggingSettings.Equals(other.LoggingSettings) &&
            this.EventSettings.Equals(other.EventSettings) &&
            this.PeriodicSettings.Equals(other.PeriodicSettings);
        }

    }
}
