/*
 * Mutable counterpart of MonitoringLoggingDistributionSettings, shaped like the event builder plus
 * a MaxHistoricalLogs count. The copy constructor takes each value from an existing settings
 * object, and Build passes this builder to the settings constructor.
 */
using Omg.Dds.Core;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class MonitoringLoggingDistributionSettingsBuilder
    {
        public MonitoringLoggingDistributionSettingsBuilder(
            MonitoringLoggingDistributionSettings data)
        {
            ConcurrencyLevel = data.ConcurrencyLevel;
            MaxHistoricalLogs = data.MaxHistoricalLogs;
            DataWriterQosProfileName = data.DataWriterQosProfileName;
            Thread = new ThreadSettingsBuilder(data.Thread);
            PublicationPeriod = data.PublicationPeriod;
        }

        /// <summary>
        /// Leaves Thread and the profile name null and both counts zero until a caller assigns
        /// them.
        /// </summary>
        internal MonitoringLoggingDistributionSettingsBuilder()
        {
        }
        
        public uint ConcurrencyLevel { get; set; }

        public uint MaxHistoricalLogs { get; set; }

        [MaybeNull, AllowNull]
        public string DataWriterQosProfileName { get; set; }
        
        public ThreadSettingsBuilder Thread { get; set; }

        public Duration PublicationPeriod { get; set; }

        public MonitoringLoggingDistributionSettings Build()
            => new MonitoringLoggingDistributionSettings(this);
    }
}
