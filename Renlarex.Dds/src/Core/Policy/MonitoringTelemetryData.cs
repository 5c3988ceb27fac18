/*
 * Groups the telemetry monitoring forwards: an immutable list of metric selections and one set of
 * log-forwarding levels. The metrics list crosses to and from native through NativeSeqExtensions,
 * using the conversion delegates that MonitoringMetricSelection provides for each element. The log
 * settings convert themselves. Equality compares the metrics in order and the log settings by
 * value.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringTelemetryData : IEquatable<MonitoringTelemetryData>
    {
        public ImmutableList<MonitoringMetricSelection> Metrics { get; }
        public MonitoringLoggingForwardingSettings Logs { get; }

        internal MonitoringTelemetryData(
            MonitoringTelemetryDataBuilder data)
        {
            // Snapshots the builder's metric list into an immutable list and builds the nested log
            // settings.
            this.Metrics = data.Metrics.ToImmutable();
            this.Logs = data.Logs.Build();
        }

        internal MonitoringTelemetryData(
            ref NativeInterface.Generated.DDS_MonitoringTelemetryData native)
        {
            // Each element of the native metrics sequence is converted by
            // MonitoringMetricSelection.FromNativeDelegate, and the results are gathered into an
            // immutable list.
            this.Metrics = NativeSeqExtensions.FromNative(ref native.metrics,
              MonitoringMetricSelection.FromNativeDelegate).ToImmutableList();

            this.Logs = new MonitoringLoggingForwardingSettings(ref native.logs);
        }

        public static MonitoringTelemetryData Default =>
            Domain.DomainParticipantFactoryQos.Default.Monitoring.TelemetryData;

        public MonitoringTelemetryData With(
            Action<MonitoringTelemetryDataBuilder> build)
        {
            var data = new MonitoringTelemetryDataBuilder(this);
            build(data);
            return data.Build();
        }

        internal void ToNative(
            ref NativeInterface.Generated.DDS_MonitoringTelemetryData native)
        {
            // Writes the list into native.metrics through an out argument. Each element is
            // converted by MonitoringMetricSelection.ToNativeDelegate.
            NativeSeqExtensions.ToNative(
                this.Metrics,
                out native.metrics,
                MonitoringMetricSelection.ToNativeDelegate);

            this.Logs.ToNative(
                ref native.logs);
        }

        public override bool Equals(object other) =>
          this.Equals(other as MonitoringTelemetryData);

        public bool Equals(MonitoringTelemetryData other)
        {
            if (other is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // SequenceEqual uses each selection's Equals, so the order of the metrics matters.
            return
            this.Metrics.SequenceEqual(other.Metrics) &&
            this.Logs.Equals(other.Logs);
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            // Hashes only the metric count, which stays consistent with SequenceEqual, since equal
            // lists have equal lengths.
            hash.Add(this.Metrics.Count);
            hash.Add(this.Logs);
            return hash.ToHashCode();
        }
    }
}
