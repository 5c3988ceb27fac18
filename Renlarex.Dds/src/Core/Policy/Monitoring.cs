/*
 * Gathers the monitoring switch, an optional application name and two nested settings objects,
 * distribution and telemetry, into one immutable value that converts to and from the native
 * monitoring policy. The nested settings are converted by their own constructors and ToNative
 * methods, so this class only routes each native sub-struct to the matching type. With goes
 * through MonitoringBuilder, whose nested builders are built when a Monitoring is constructed from
 * it.
 */
using System;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class Monitoring : IEquatable<Monitoring>
    {
        internal Monitoring(
            MonitoringBuilder data)
        {
            Enable = data.Enable;
            ApplicationName = data.ApplicationName;
            // The builder holds nested builders for these two settings, and each one is built here
            // into its settings object.
            DistributionSettings = data.DistributionSettings.Build();
            TelemetryData = data.TelemetryData.Build();
        }

        internal Monitoring(ref DDS_MonitoringQosPolicy native)
        {
            Enable = native.enable.FromNative();
            ApplicationName = StringHelper.FromNative(native.application_name);
            DistributionSettings =
                new MonitoringDistributionSettings(
                    ref native.distribution_settings);
            TelemetryData =
                new MonitoringTelemetryData(ref native.telemetry_data);
        }

        public bool Enable { get; }

        /// <summary>
        /// May be null. Equals uses string ==, which treats two nulls as equal, and HashCode.Add
        /// accepts null.
        /// </summary>
        [MaybeNull]
        public string ApplicationName { get; }

        public MonitoringDistributionSettings DistributionSettings { get; }

        public MonitoringTelemetryData TelemetryData { get; }

        /// <summary>
        /// Read from DomainParticipantFactoryQos.Default each time, not cached.
        /// </summary>
        public static Monitoring Default =>
            DomainParticipantFactoryQos.Default.Monitoring;

        public Monitoring With(Action<MonitoringBuilder> build)
        {
            var builder = new MonitoringBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref DDS_MonitoringQosPolicy native)
        {
            native.enable = Enable.ToNative();
            StringHelper.ToNative(ApplicationName, ref native.application_name);
            DistributionSettings.ToNative(
                ref native.distribution_settings);
            TelemetryData.ToNative(ref native.telemetry_data);
        }

        public override bool Equals(object other)
        {
            return Equals(other as Monitoring);
        }

        public bool Equals(Monitoring other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Nested settings are compared with their own Equals, and GetHashCode below relies on
            // their hash codes as well.
            return Enable == other.Enable
                && ApplicationName == other.ApplicationName
                && DistributionSettings.Equals(other.DistributionSettings)
                && TelemetryData.Equals(other.TelemetryData);
        }

        public override int GetHashCode()
        {
            var hc = default(HashCode);
            hc.Add(Enable);
            hc.Add(ApplicationName);
            hc.Add(DistributionSettings);
            hc.Add(TelemetryData);
            return hc.ToHashCode();
        }
    }
}
