using System.Collections.Generic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
    // Liveliness use case
    
    /// <summary>
    /// The Qos parameters for Liveliness communication that network nodes use to inform the corresponding Liveliness
    /// observers that they are present.
    /// </summary>
    internal class LivelinessQosProfile : AbstractQosProfile, IQosProfile
    {
        /// <summary>
        /// Decided once at construction, so a custom profile added to the QoS library later is not
        /// picked up by this instance.
        /// </summary>
        private readonly bool _hasCustomLivelinessQosProfile;
        // only one publisher qos
        private PublisherQos _publisherQos;
        private SubscriberQos _subscriberQos;
        
        /// <summary>
        /// Dictionary storing the Topics Qos available for the publication of Liveliness presentations. The
        /// corresponding key is the Liveliness presentation topicName.
        /// </summary>
        private readonly Dictionary<string, TopicQos> _topicsQos = new Dictionary<string,TopicQos>();
        /// <summary>
        /// Dictionary storing the DataReader Qos available for the publication of Liveliness presentations. The
        /// corresponding key is the Liveliness topicName.
        /// </summary>
        private readonly Dictionary<string, DataReaderQos> _readersQos = new Dictionary<string,DataReaderQos>();
        /// <summary>
        /// Dictionary storing the DataWriter Qos available for the publication of Liveliness presentations. The
        /// corresponding key is the Liveliness topicName.
        /// </summary>
        private readonly Dictionary<string, DataWriterQos> _writersQos = new Dictionary<string,DataWriterQos>();
        /// <summary>
        /// Fixed at Medium; liveliness profiles take no priority argument.
        /// </summary>
        public override PublicationPriorityKind Priority
        {
            get { return PublicationPriorityKind.Medium; }
        }

        /// <summary>
        /// Liveliness presentations are never grouped, unlike state information.
        /// </summary>
        internal override bool canGroupPresentation { get { return false; } }

        internal LivelinessQosProfile() : base()
        {
            _hasCustomLivelinessQosProfile = QosParser.HasCustomQosProfile(QosParser.CUSTOM_LIVELINESS_QOS_PROFILE);
        }

        /// <summary>
        /// Each topic's QoS is read from the provider once and cached; later calls return the same
        /// instance even if the provider changes.
        /// </summary>
        internal override TopicQos GetTopicQos(string topicName)
        {
            // The check and the Add are not atomic, so concurrent first calls for one topic can
            // make Add throw on a duplicate key.
            if (!_topicsQos.ContainsKey(topicName))
            {
                var topicQos = QosProvider.Default.GetTopicQosWithTopicName(GetLivelinessQosProfileString(), topicName);
                _topicsQos.Add(topicName, topicQos);
            }

            return _topicsQos[topicName];
        }

        /// <summary>
        /// Publisher and subscriber settings come from the shared default profile, not the
        /// liveliness profile, so a custom liveliness profile does not change them.
        /// </summary>
        internal override PublisherQos GetPublisherQos()
        {
            if (_publisherQos is null)
            {
                _publisherQos = QosProvider.Default.GetPublisherQos(DefaultQosProfileString);
            }
            return _publisherQos;
        }

        internal override DataWriterQos GetDataWriterQos(string topicName)
        {
            if (!_writersQos.ContainsKey(topicName))
            {
                var writerQos = QosProvider.Default.GetDataWriterQosWithTopicName(GetLivelinessQosProfileString(), topicName);
                _writersQos.Add(topicName, writerQos);
            }

            return _writersQos[topicName];
        }

        internal override SubscriberQos GetSubscriberQos()
        {
            if (_subscriberQos is null)
            {
                _subscriberQos = QosProvider.Default.GetSubscriberQos(DefaultQosProfileString);
            }
            return _subscriberQos;
        }

        /// <summary>
        /// Readers use the liveliness profile, or its custom form when defined, with the topic name
        /// selecting any topic filter inside it.
        /// </summary>
        internal override DataReaderQos GetDataReaderQos(string topicName)
        {
            if (!_readersQos.ContainsKey(topicName))
            {
                var readerQos =
                    QosProvider.Default.GetDataReaderQosWithTopicName(GetLivelinessQosProfileString(), topicName);
                _readersQos.Add(topicName, readerQos);
            }

            return _readersQos[topicName];
        }

        /// <summary>
        /// Builds "library::profile", for example "StdkQosLibrary::LivelinessQosProfile", or
        /// "StdkQosLibrary::CustomLivelinessQosProfile" when the custom one exists.
        /// </summary>
        private string GetLivelinessQosProfileString()
        {
            var qosProfile = QosParser.QOS_LIBRARY + "::" + QosParser.LIVELINESS_QOS_PROFILE;
            if (_hasCustomLivelinessQosProfile)
            {
                qosProfile = QosParser.QOS_LIBRARY + "::" + QosParser.CUSTOM_LIVELINESS_QOS_PROFILE;
            }
            return qosProfile;

        }
    }
}
