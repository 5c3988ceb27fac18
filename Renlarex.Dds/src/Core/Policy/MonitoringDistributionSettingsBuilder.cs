/*
 * Mutable editing counterpart of MonitoringDistributionSettings. The public constructor copies an
 * existing settings value and wraps each of its four nested sections in a fresh section builder.
 * Callers then change any part, and Build hands this builder to the MonitoringDistributionSettings
 * constructor.
 */
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringDistributionSettingsBuilder
    {
        public MonitoringDistributionSettingsBuilder(
            MonitoringDistributionSettings data)
        {
            PublisherQosProfileName = data.PublisherQosProfileName;
            // Each nested section gets its own new builder rather than sharing the objects held by
            // data, so the builders here are distinct from what data holds.
            DedicatedParticipant =
                new MonitoringDedicatedParticipantSettingsBuilder(
                    data.DedicatedParticipant);
            LoggingSettings =
                new MonitoringLoggingDistributionSettingsBuilder(
                    data.LoggingSettings);
            EventSettings =
                new MonitoringEventDistributionSettingsBuilder(
                    data.EventSettings);
            PeriodicSettings =
                new MonitoringPeriodicDistributionSettingsBuilder(
                    data.PeriodicSettings);
        }

        /// <summary>
        /// Leaves the profile name and all four nested builders null, so a nested builder must be
        /// assigned before any of its own properties can be set.
        /// </summary>
        internal MonitoringDistributionSettingsBuilder()
        {
        }
        
        [MaybeNull, AllowNull]
        public string PublisherQosProfileName { get; set; }

        public MonitoringDedicatedParticipantSettingsBuilder
        DedicatedParticipant
        {
            get;
            set;
        }

        public MonitoringPeriodicDistributionSettingsBuilder
        PeriodicSettings
        {
            get;
            set;
        }
        
        public MonitoringEventDistributionSettingsBuilder EventSettings
        {
            get;
            set;
        }
        
        public MonitoringLoggingDistributionSettingsBuilder LoggingSettings
        {
            get;
            set;
        }

        public MonitoringDistributionSettings Build()
            => new MonitoringDistributionSettings(this);
    }
}
