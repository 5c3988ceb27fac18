/*
 * Gives each publisher's monitoring record a unique handle. It exposes description and statistics
 * objects that the library replaces over time. Each replacement raises PropertyChanged with the
 * property's own name, so bound observers can refresh. MonitoringHandle and IsReplicatorEntity are
 * plain properties and raise no event.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// Monitoring data for one publisher. Only the library can assign the properties, and each
    /// renlarex.dds.monitoring property raises PropertyChanged on every assignment, even when the same
    /// value is assigned again.
    /// </summary>
    public class PublisherMonitoring : INotifyPropertyChanged
    {
        /// <summary>
        /// Set in the constructor to a fresh GUID string; later assignments are not announced
        /// through PropertyChanged.
        /// </summary>
        public string MonitoringHandle { get; internal set; }

        /// <summary>
        /// A plain auto-property, so observers relying on PropertyChanged will not see changes to
        /// it.
        /// </summary>
        public bool IsReplicatorEntity { get; internal set; }

        private renlarex.dds.monitoring.PublisherDescription _publisherDescription;
        /// <summary>
        /// The renlarex.dds.monitoring properties carry CLSCompliant(false) because they expose library
        /// types in the public surface.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.PublisherDescription PublisherDescription { get => _publisherDescription;
            internal set
            {
                _publisherDescription = value;
                // CallerMemberName supplies "PublisherDescription" here, so no name string has to
                // be kept in step by hand.
                OnPropertyChanged();
            }
        }

        private renlarex.dds.monitoring.DataWriterDescription _dataWriterDescription;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataWriterDescription DataWriterDescription { get => _dataWriterDescription;
            internal set
            {
                _dataWriterDescription = value;
                OnPropertyChanged();
            }
        }

        private renlarex.dds.monitoring.DataWriterEntityStatistics _dataWriterStatistics;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataWriterEntityStatistics DataWriterStatistics { get => _dataWriterStatistics;
            internal set
            {
                // The field is stored before notifying, so a handler that reads
                // DataWriterStatistics sees the value just assigned.
                _dataWriterStatistics = value;
                OnPropertyChanged();
            }
        }

        private renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics _dataWriterMatchedSubscriptionsStatistics;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics DataWriterMatchedSubscriptionStatistics { get => _dataWriterMatchedSubscriptionsStatistics;
            internal set
            {
                _dataWriterMatchedSubscriptionsStatistics = value;
                OnPropertyChanged();
            }
        }

        private renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics _dataWriterMatchedSubscriptionsLocatorsStatistics;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics DataWriterMatchedSubscriptionWithLocatorStatistics { get => _dataWriterMatchedSubscriptionsLocatorsStatistics;
            internal set
            {
                _dataWriterMatchedSubscriptionsLocatorsStatistics = value;
                OnPropertyChanged();
            }
        }

        private renlarex.dds.monitoring.TopicDescription _topicDescription;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.TopicDescription TopicDescription { get => _topicDescription;
            internal set
            {
                _topicDescription = value;
                OnPropertyChanged();
            }
        }

        private renlarex.dds.monitoring.TopicEntityStatistics _topicStatistics;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.TopicEntityStatistics TopicStatistics { get => _topicStatistics;
            internal set
            {
                _topicStatistics = value;
                OnPropertyChanged();
            }
        }

        internal PublisherMonitoring()
        {
            // Each instance gets a distinct random GUID. The constructor is internal, so only this
            // assembly can create records.
            MonitoringHandle = System.Guid.NewGuid().ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every caller is a property setter that passes no argument, so the compiler fills in that
        /// setter's property name, for example "TopicStatistics".
        /// </summary>
        private void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // The null-conditional call skips raising when nobody is subscribed. Otherwise new
            // event args are allocated on every assignment.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
