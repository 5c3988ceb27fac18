/*
 * Holds the latest monitoring snapshots for one subscriber: its subscriber, data reader and topic
 * descriptions and statistics, typed by the renlarex DDS monitoring library. Each snapshot setter
 * stores the new value and then raises PropertyChanged with that property's name, so bound views
 * or listeners can refresh. The constructor and setters are internal, so outside callers can only
 * read values and subscribe to changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class SubscriberMonitoring : INotifyPropertyChanged
    {
        /// <summary>
        /// Given a new GUID string by the constructor, so each instance starts with its own handle;
        /// the internal setter can still replace it.
        /// </summary>
        public string MonitoringHandle { get; internal set; }
        /// <summary>
        /// Stays false unless code inside the assembly sets it, and changing it raises no
        /// PropertyChanged.
        /// </summary>
        public bool IsReplicatorEntity { get; internal set; }



        renlarex.dds.monitoring.SubscriberDescription _subscriberDescription;
        /// <summary>
        /// Marked because the RENLAREX monitoring type is not CLS-compliant.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.SubscriberDescription SubscriberDescription
        {
            get => _subscriberDescription;
            internal set
            {
                _subscriberDescription = value;
                // Fires on every assignment, even when the value is unchanged or null, with the
                // name "SubscriberDescription" supplied by CallerMemberName.
                OnPropertyChanged();
            }
        }

        renlarex.dds.monitoring.DataReaderDescription _dataReaderDescription;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataReaderDescription DataReaderDescription
        {
            get => _dataReaderDescription;
            internal set
            {
                _dataReaderDescription = value;
                OnPropertyChanged();
            }
        }


        renlarex.dds.monitoring.DataReaderEntityStatistics _dataReaderStatistics;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataReaderEntityStatistics DataReaderStatistics
        {
            get => _dataReaderStatistics;
            internal set
            {
                _dataReaderStatistics = value;
                OnPropertyChanged();
            }
        }

        renlarex.dds.monitoring.DataReaderEntityMatchedPublicationStatistics _dataReaderMatchedPublicationStatistics;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataReaderEntityMatchedPublicationStatistics DataReaderMatchedPublicationStatistics
        {
            get => _dataReaderMatchedPublicationStatistics;
            internal set
            {
                _dataReaderMatchedPublicationStatistics = value;
                OnPropertyChanged();
            }
        }

        renlarex.dds.monitoring.TopicDescription _topicDescription;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.TopicDescription TopicDescription
        {
            get => _topicDescription;
            internal set
            {
                _topicDescription = value;
                OnPropertyChanged();
            }
        }

        renlarex.dds.monitoring.TopicEntityStatistics _topicStatistics;
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.TopicEntityStatistics TopicStatistics
        {
            get => _topicStatistics;
            internal set
            {
                _topicStatistics = value;
                OnPropertyChanged();
            }
        }

        internal SubscriberMonitoring()
        {
            MonitoringHandle = System.Guid.NewGuid().ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's property, e.g.
        /// "DataReaderStatistics" when that setter runs; handlers run synchronously on the setter's
        /// thread.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing when no handler is attached, and reads the
            // delegate once, so an unsubscribe on another thread cannot null it between check and
            // call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
