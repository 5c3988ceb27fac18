/*
 * Mutable counterpart of MonitoringPeriodicDistributionSettings with a writer profile name, thread
 * settings and a polling period. The copy constructor takes all three from an existing object, and
 * Build passes this builder to the settings constructor.
 */
using Omg.Dds.Core;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringPeriodicDistributionSettingsBuilder
    {
        public MonitoringPeriodicDistributionSettingsBuilder(
            MonitoringPeriodicDistributionSettings data)
        {
            DataWriterQosProfileName = data.DataWriterQosProfileName;
            Thread = new ThreadSettingsBuilder(data.Thread);
            PollingPeriod = data.PollingPeriod;
        }

        /// <summary>
        /// Leaves all three properties at their defaults, with Thread and the profile name null
        /// until assigned.
        /// </summary>
        internal MonitoringPeriodicDistributionSettingsBuilder()
        {
        }
        
        [MaybeNull, AllowNull]
        public string DataWriterQosProfileName { get; set; }

        public ThreadSettingsBuilder Thread { get; set; }

        public Duration PollingPeriod { get; set; }

        public MonitoringPeriodicDistributionSettings Build()
            => new MonitoringPeriodicDistributionSettings(this);
    }
}
