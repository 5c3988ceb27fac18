/*
 * Mutable counterpart of MonitoringTelemetryData, pairing a list of metric selections with log
 * forwarding levels. Build passes this builder to the MonitoringTelemetryData constructor.
 */
using System.Collections.Immutable;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringTelemetryDataBuilder
    {
        public MonitoringTelemetryDataBuilder(
            MonitoringTelemetryData data)
        {
            // The list holds finished MonitoringMetricSelection values, not builders, so changing
            // one entry means replacing it in the list.
            Metrics = data.Metrics.ToBuilder();
            Logs = new MonitoringLoggingForwardingSettingsBuilder(data.Logs);
        }

        internal MonitoringTelemetryDataBuilder()
        {
        }
        
        public ImmutableList<MonitoringMetricSelection>.Builder Metrics { get; set; }
        
        public MonitoringLoggingForwardingSettingsBuilder Logs { get; set; }

        public MonitoringTelemetryData Build()
            => new MonitoringTelemetryData(this);
    }
}
