/*
 * Holds monitoring data for one bus network manager: a handle string, plus a participant
 * description and statistics object from the renlarex.dds.monitoring types. Code outside this
 * assembly can read the two monitoring objects but cannot assign them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class BusNetworkManagerMonitoring : INotifyPropertyChanged
    {
        public string MonitoringHandle { get; private set; }

        /// <summary>
        /// Marked not CLS compliant because the property exposes a monitoring type from the DDS
        /// library.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DomainParticipantDescription DomainParticipantDescription { get; internal set; }

        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DomainParticipantEntityStatistics DomainParticipantStatistics { get; internal set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
