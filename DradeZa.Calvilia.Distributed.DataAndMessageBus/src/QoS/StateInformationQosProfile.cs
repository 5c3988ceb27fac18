using System.Collections.Generic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
    /// <summary>
    /// The Qos parameters for State Information communication that network nodes use to distribute states and events to 
    /// the rest of the network without being concerned about the number of readers.
    /// </summary>
    public class StateInformationQosProfile : AbstractQosProfile, IStateInformationQosProfile
    {
        /// <summary>
        /// Checked once per instance at construction.
        /// </summary>
        private readonly bool _hasCustomStateInformationQosProfile;
        // only one publisher qos
        private PublisherQos _publisherQos;
        private SubscriberQos _subscriberQos;
        
        /// <summary>
        /// Dictionary storing the Topics Qos available for the publication of State Information presentations. The
        /// corresponding key is the State Information topicName.
        /// </summary>
        private readonly Dictionary<string, TopicQos> _topicsQos = new Dictionary<string,TopicQos>();
        /// <summary>
        /// Dictionary storing the DataReader Qos available for the publication of State Information presentations. The
        /// corresponding key is the State Information topicName.
        /// </summary>
        private readonly Dictionary<string, DataReaderQos> _readersQos = new Dictionary<string,DataReaderQos>();
        /// <summary>
        /// Dictionary storing the DataWriterQos available for the publication of State Information presentations. The
        /// corresponding key is the State Information topicName.
        /// </summary>
        private readonly Dictionary<string, DataWriterQos> _writersQos = new Dictionary<string,DataWriterQos>();
        
        /// <summary>
        /// Set by the caller; this is the only profile here whose priority varies.
        /// </summary>
        public override PublicationPriorityKind Priority { get; }
        
        /// <summary>
        /// State information presentations may be grouped, unlike liveliness and remote command
        /// ones.
        /// </summary>
        internal override bool canGroupPresentation { get { return true; } }
        
        /// <summary>
        /// Priority is stored before the custom profile lookup; the lookup hits the provider on
        /// every construction.
        /// </summary>
        internal StateInformationQosProfile(PublicationPriorityKind priority) : base()
        {
            this.Priority = priority;
            _hasCustomStateInformationQosProfile = QosParser.HasCustomQosProfile(QosParser.CUSTOM_STATE_INFORMATION_QOS_PROFILE);
        }

        internal override TopicQos GetTopicQos(string topicName)
        {
            if (!_topicsQos.ContainsKey(topicName))
            {
                var topicQos = QosProvider.Default.GetTopicQosWithTopicName(GetStateInfoProfileString(), topicName);
                _topicsQos.Add(topicName, topicQos);
            }

            return _topicsQos[topicName];
        }

        /// <summary>
        /// Unlike the other profiles, publisher and subscriber settings here come from the state
        /// information profile itself, so a custom profile also affects them.
        /// </summary>
        internal override PublisherQos GetPublisherQos()
        {
            if (_publisherQos is null)
            {
                _publisherQos = QosProvider.Default.GetPublisherQos(GetStateInfoProfileString());
            }
            return _publisherQos;
        }

        /// <summary>
        /// Cached per topic on first request; later changes to the provider are not seen.
        /// </summary>
        internal override DataWriterQos GetDataWriterQos(string topicName)
        {
            if (!_writersQos.ContainsKey(topicName))
            {
                var writerQos = QosProvider.Default.GetDataWriterQosWithTopicName(GetStateInfoProfileString(), topicName);
                _writersQos.Add(topicName, writerQos);
            }

            return _writersQos[topicName];
        }

        internal override SubscriberQos GetSubscriberQos()
        {
            if (_subscriberQos is null)
            {
                _subscriberQos = QosProvider.Default.GetSubscriberQos(GetStateInfoProfileString());
            }
            return _subscriberQos;
        }

        internal override DataReaderQos GetDataReaderQos(string topicName)
        {
            if (!_readersQos.ContainsKey(topicName))
            {
                var readerQos =
                    QosProvider.Default.GetDataReaderQosWithTopicName(GetStateInfoProfileString(), topicName);
                _readersQos.Add(topicName, readerQos);
            }

            return _readersQos[topicName];
        }

        /// <summary>
        /// Gives "StdkQosLibrary::StateInformationQosProfile", or its custom form when that profile
        /// is defined.
        /// </summary>
        private string GetStateInfoProfileString()
        {
            var qosProfile = QosParser.QOS_LIBRARY + "::" + QosParser.STATE_INFORMATION_QOS_PROFILE;
            if (_hasCustomStateInformationQosProfile)
            {
                qosProfile = QosParser.QOS_LIBRARY + "::" + QosParser.CUSTOM_STATE_INFORMATION_QOS_PROFILE;
            }
            return qosProfile;
        }
    }
}
