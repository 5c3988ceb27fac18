using renlarex.dds.monitoring;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// monitoring for usual observable messages
    /// <para /><b>Note:</b>Bound property are non CLS-compliant types which is in most of the cases okay
    /// </summary>
    public class BusNetworkManagerMonitoring : INotifyPropertyChanged
    {
        private DomainParticipantDescription _domainParticipantDescription;
        private DomainParticipantEntityStatistics _domainParticipantStatistics;
        
        /// <summary>
        /// monitoring handle.
        /// <para /><b>Note:</b>
        /// unique id per monitor instance. This is the primary key if stored in a db.
        /// </summary>
        public string MonitoringHandle
        {
            get;
        }

        /// <summary>
        /// DomainParticipant description if used
        /// </summary>
        [CLSCompliant(false)]
        public DomainParticipantDescription DomainParticipantDescription
        {
            get => _domainParticipantDescription;
            internal set 
            { 
                _domainParticipantDescription = value;
                // Raised on every assignment, even when the same value is set again, so listeners
                // may see repeated notifications.
                OnPropertyChanged(nameof(DomainParticipantDescription));
            }
        }

        /// <summary>
        /// Participants statistics if used
        /// </summary>
        [CLSCompliant(false)]
        public DomainParticipantEntityStatistics DomainParticipantStatistics
        {
            get => _domainParticipantStatistics;
            internal set 
            { 
                _domainParticipantStatistics = value;
                OnPropertyChanged(nameof(DomainParticipantStatistics));
            }
        }

        /// <summary>
        /// Internal so that only this assembly creates monitors and assigns the handle.
        /// </summary>
        internal BusNetworkManagerMonitoring()
        {
            // A fresh GUID per instance keeps the handle unique across monitors; the default
            // string form is 36 characters with hyphens.
            MonitoringHandle = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// standard event handler for PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call makes raising a no-op when nobody has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
