/*
 * Mutable counterpart of MonitoringEventDistributionSettings. The copy constructor takes over the
 * concurrency level, writer profile name, thread settings and publication period, and Build passes
 * this builder to the settings constructor.
 */
using Omg.Dds.Core;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringEventDistributionSettingsBuilder
    {
        public MonitoringEventDistributionSettingsBuilder(
            MonitoringEventDistributionSettings data)
        {
            ConcurrencyLevel = data.ConcurrencyLevel;
            DataWriterQosProfileName = data.DataWriterQosProfileName;
            // The thread settings get their own ThreadSettingsBuilder, built from data.Thread,
            // rather than the settings object itself.
            Thread = new ThreadSettingsBuilder(data.Thread);
            PublicationPeriod = data.PublicationPeriod;
        }

        internal MonitoringEventDistributionSettingsBuilder()
        {
        }
        
        public uint ConcurrencyLevel { get; set; }

        [MaybeNull, AllowNull]
        public string DataWriterQosProfileName { get; set; }
        
        public ThreadSettingsBuilder Thread { get; set; }

        public Duration PublicationPeriod { get; set; }

        public MonitoringEventDistributionSettings Build()
            => new MonitoringEventDistributionSettings(this);
    }
}
