using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
	/// <summary>
	/// Detailed monitoring information about a subscriber, its subscriptions and publications. Class implements <see cref="INotifyPropertyChanged"/>. To update the property values call <see cref="Subscriber.UpdateMonitoring"/>.
    /// <para/>
    /// Note that this detailed monitoring information is only present if detailed monitoring is enabled. See documentation of <see cref="DataAndMessageBus.Config.LocalBusNetworkConfig.DataSubscriberMonitoringMode"/> and <see cref="DataAndMessageBus.Config.LocalBusNetworkConfig.DataPublisherMonitoringMode"/>.
    /// </summary>
    public class SubscriberMonitoring : INotifyPropertyChanged
	{
        private string monitoringHandle;
        private bool isReplicatorEntity;
        private renlarex.dds.monitoring.SubscriberDescription subscriberDescription;
        private renlarex.dds.monitoring.DataReaderDescription dataReaderDescription;
        private renlarex.dds.monitoring.DataReaderEntityStatistics dataReaderStatistics;
        private renlarex.dds.monitoring.DataReaderEntityMatchedPublicationStatistics dataReaderMatchedPublicationStatistics;
        private renlarex.dds.monitoring.TopicDescription topicDescription;
        private renlarex.dds.monitoring.TopicEntityStatistics topicStatistics;

        /// <summary>
        /// The unique monitoring handle as defined by RENLAREX, which can be used to identify monitoring information.
        /// </summary>
        public string MonitoringHandle
        {
            get => this.monitoringHandle;
            internal set
            {
                if (value == this.MonitoringHandle)
                    return;

                this.monitoringHandle = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates whether the subscriber is an internal entity created by the RENLAREX Data Replicator (used for bus network manager metadata).
        /// </summary>
        public bool IsReplicatorEntity
        {
            get => this.isReplicatorEntity;
            internal set
            {
                if (value == this.IsReplicatorEntity)
                    return;

                this.isReplicatorEntity = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Detailed monitoring information about the subscriber.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.SubscriberDescription SubscriberDescription
        {
            get => this.subscriberDescription;
            internal set
            {
                if (value == this.SubscriberDescription)
                    return;

                this.subscriberDescription = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Detailed monitoring information about the data reader.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataReaderDescription DataReaderDescription
        {
            get => this.dataReaderDescription;
            internal set
            {
                if (value == this.DataReaderDescription)
                    return;

                this.dataReaderDescription = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Detailed monitoring information about the data reader.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataReaderEntityStatistics DataReaderStatistics
        {
            get => this.dataReaderStatistics;
            internal set
            {
                if (value == this.DataReaderStatistics)
                    return;

                this.dataReaderStatistics = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Detailed monitoring information about the data reader and its matched publishers.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataReaderEntityMatchedPublicationStatistics DataReaderMatchedPublicationStatistics
        {
            get => this.dataReaderMatchedPublicationStatistics;
            internal set
            {
                if (value == this.DataReaderMatchedPublicationStatistics)
                    return;

                this.dataReaderMatchedPublicationStatistics = value;
                this.NotifyPropertyChanged();
            }
        }

        [CLSCompliant(false)]
        public renlarex.dds.monitoring.TopicDescription TopicDescription
        {
            get => this.topicDescription;
            internal set
            {
                if (value == this.TopicDescription)
                    return;

                this.topicDescription = value;
                this.NotifyPropertyChanged();
            }
        }

        [CLSCompliant(false)]
        public renlarex.dds.monitoring.TopicEntityStatistics TopicStatistics
        {
            get => this.topicStatistics;
            internal set
            {
                if (value == this.TopicStatistics)
                    return;

                this.topicStatistics = value;
                this.NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Event is triggered if a property is updated via <see cref="Subscriber.UpdateMonitoring"/>.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


		private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
    }
}
