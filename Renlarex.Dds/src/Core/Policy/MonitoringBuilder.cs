/*
 * Edits a Monitoring policy as a tree of builders. The public constructor turns the nested
 * distribution and telemetry settings into their own builders, so those parts are changed through
 * the child builders. Build passes this builder to Monitoring's constructor.
 */
using System.Collections.Immutable;
using Renlarex.Utility;

#pragma warning disable CA1724  // type names should not match namespaces, naming cannot be changed

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringBuilder
    {
        public MonitoringBuilder(Monitoring data)
        {
            Enable = data.Enable;
            ApplicationName = data.ApplicationName;
            // Each nested part gets its own builder built from the source's value, instead of
            // keeping that value directly.
            DistributionSettings = new MonitoringDistributionSettingsBuilder(data.DistributionSettings);
            TelemetryData = new MonitoringTelemetryDataBuilder(data.TelemetryData);
        }

        /// <summary>
        /// This constructor assigns no nested builders, so DistributionSettings and TelemetryData
        /// stay unset until the caller supplies them.
        /// </summary>
        internal MonitoringBuilder()
        { }

        public bool Enable { get; set; }

        /// <summary>
        /// These attributes mark ApplicationName as able to hold and return null.
        /// </summary>
        [MaybeNull, AllowNull]
        public string ApplicationName { get; set; }


        public MonitoringDistributionSettingsBuilder DistributionSettings { get; set; }

        public MonitoringTelemetryDataBuilder TelemetryData { get; set; }

        public Monitoring Build()
        {
            return new Monitoring(this);
        }
    }
}
