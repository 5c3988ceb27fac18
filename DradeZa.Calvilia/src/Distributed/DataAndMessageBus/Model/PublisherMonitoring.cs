using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
	/// <summary>
	/// Monitoring information about a publisher, its publications and subscriptions. Class implements <see cref="INotifyPropertyChanged"/>. To update the property values call <see cref="Subscriber.UpdateMonitoring"/>.
    /// <para/>
    /// Note that this detailed monitoring information is only present if detailed monitoring is enabled. See documentation of <see cref="DataAndMessageBus.Config.LocalBusNetworkConfig.DataSubscriberMonitoringMode"/> and <see cref="DataAndMessageBus.Config.LocalBusNetworkConfig.DataPublisherMonitoringMode"/>.
	/// </summary>
	public class PublisherMonitoring : INotifyPropertyChanged
	{
        /// <summary>
        /// Each setter below compares with the current value first, so PropertyChanged fires only
        /// on a real change. For the RENLAREX types, == is reference equality unless those types
        /// overload it.
        /// </summary>
        private string monitoringHandle;
        private bool isReplicatorEntity;
        private renlarex.dds.monitoring.PublisherDescription publisherDescription;
        private renlarex.dds.monitoring.DataWriterDescription dataWriterDescription;
        private renlarex.dds.monitoring.DataWriterEntityStatistics dataWriterStatistics;
        private renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics dataWriterMatchedSubscriptionStatistics;
        private renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics dataWriterMatchedSubscriptionWithLocatorStatistics;
        private renlarex.dds.monitoring.TopicDescription topicDescription;
        private renlarex.dds.monitoring.TopicEntityStatistics topicStatistics;

        /// <summary>
        /// The unique monitoring handle as defined by RENLAREX, which can be used to identify monitoring information.
        /// </summary>
        public string MonitoringHandle
        {
            // A repeated refresh that assigns the same handle raises no event.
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
        /// Indicates whether the publisher is an internal entity created by the RENLAREX Data Replicator (used for bus network manager metadata).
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
        /// Detailed monitoring information about the publisher.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.PublisherDescription PublisherDescription
        {
            // A new description object raises the event even when its content is the same as
            // before, unless the RENLAREX type overloads ==.
            get => this.publisherDescription;
            internal set
            {
                if (value == this.PublisherDescription)
                    return;

                this.publisherDescription = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Detailed monitoring information about the data writer.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataWriterDescription DataWriterDescription
        {
            get => this.dataWriterDescription;
            internal set
            {
                if (value == this.DataWriterDescription)
                    return;

                this.dataWriterDescription = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Detailed monitoring information about the data writer.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataWriterEntityStatistics DataWriterStatistics
        {
            // Statistics are swapped as whole objects, so subscribers see one notification per
            // refresh, not one per counter.
            get => this.dataWriterStatistics;
            internal set
            {
                if (value == this.DataWriterStatistics)
                    return;

                this.dataWriterStatistics = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Detailed monitoring information about the data writer and its matched partners.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics DataWriterMatchedSubscriptionStatistics
        {
            get => this.dataWriterMatchedSubscriptionStatistics;
            internal set
            {
                if (value == this.DataWriterMatchedSubscriptionStatistics)
                    return;

                this.dataWriterMatchedSubscriptionStatistics = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Detailed monitoring information about the data writer, with locators.
        /// </summary>
        [CLSCompliant(false)]
        public renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics DataWriterMatchedSubscriptionWithLocatorStatistics
        {
            get => this.dataWriterMatchedSubscriptionWithLocatorStatistics;
            internal set
            {
                if (value == this.DataWriterMatchedSubscriptionWithLocatorStatistics)
                    return;

                this.dataWriterMatchedSubscriptionWithLocatorStatistics = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Topic description and statistics belong to the topic this data writer is bound to, not
        /// to the writer itself.
        /// </summary>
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


		/// <summary>
		/// CallerMemberName fills in the calling property's name, so each setter passes its own
		/// name without a string literal. The event is read once through ?. so the call does not
		/// fail when there are no handlers.
		/// </summary>
		private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
    }
}
