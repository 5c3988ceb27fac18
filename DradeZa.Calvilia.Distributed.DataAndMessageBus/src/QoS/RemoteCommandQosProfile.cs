/*
 * Supplies DDS QoS settings for remote command topics, with a writer lifespan set from a value
 * fixed at construction. The constructor validates the lifespan and decides once whether the
 * custom remote command profile exists. Topic, DataWriter and DataReader QoS are then loaded per
 * topic name from that profile on first request and cached in dictionaries. Publisher and
 * subscriber QoS come from the base class's default profile string and are cached in single
 * fields. Writer QoS is the only one changed after loading: its lifespan duration replaces
 * whatever the XML profile set.
 */
using System.Collections.Generic;
using Omg.Dds.Core;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
    /// <summary>
    /// The Qos parameters for sending Remote Commands that tight coupled nodes use to request logically centralized 
    /// control on other nodes.
    /// </summary>
    internal class RemoteCommandQosProfile : AbstractQosProfile, IRemoteCommandQosProfile
    {
        /// <summary>
        /// Fixed at construction, so a profile listed in the library later is not picked up by this
        /// instance.
        /// </summary>
        private readonly bool _hasCustomRemoteCommandQosProfile;
        // only one publisher qos
        private PublisherQos _publisherQos;
        /// <summary>
        /// Publisher and subscriber QoS are not per topic, so one lazily filled field each is
        /// enough.
        /// </summary>
        private SubscriberQos _subscriberQos;
        /// <summary>
        /// Dictionary storing the Topics Qos available for the publication of Remote Commands. The
        /// corresponding key is the Remote Command topicName.
        /// </summary>
        private readonly Dictionary<string, TopicQos> _topicsQos = new Dictionary<string,TopicQos>();
        /// <summary>
        /// Dictionary storing the DataReader Qos available for the publication of Remote Commands. The
        /// corresponding key is the Remote Command topicName.
        /// </summary>
        private readonly Dictionary<string, DataReaderQos> _readersQos = new Dictionary<string,DataReaderQos>();
        /// <summary>
        /// Dictionary storing the DataWriter Qos available for the publication of Remote Commands. The
        /// corresponding key is the Remote Command topicName.
        /// </summary>
        private readonly Dictionary<string, DataWriterQos> _writersQos = new Dictionary<string,DataWriterQos>();
        public override PublicationPriorityKind Priority 
        { 
            get { return PublicationPriorityKind.Low; } 
        }

        /// <summary>
        /// Milliseconds; 0 means messages never expire.
        /// </summary>
        public int LifespanMilliseconds { get; }
        
        internal override bool canGroupPresentation { get { return false; } }
        
        internal RemoteCommandQosProfile(int lifespanMilliseconds) : base()
        {
            // Rejects negative values only. Zero passes and later selects Duration.Infinite.
            Guard.ArgumentNotNegativeValue(lifespanMilliseconds, nameof(lifespanMilliseconds));
           
            _hasCustomRemoteCommandQosProfile = QosParser.HasCustomQosProfile(QosParser.CUSTOM_REMOTE_COMMAND_QOS_PROFILE);
            this.LifespanMilliseconds = lifespanMilliseconds;

        }

        internal override TopicQos GetTopicQos(string topicName)
        {
            // The first call for a topic hits the provider; later calls return the cached
            // instance.
            if(!_topicsQos.ContainsKey(topicName))
            {
                var topicQos = QosProvider.Default.GetTopicQosWithTopicName(GetRemoteCommandProfileString(), topicName);
                _topicsQos.Add(topicName, topicQos);
            }
            
            return _topicsQos[topicName];
        }

        internal override PublisherQos GetPublisherQos()
        {
            if (_publisherQos is null)
            {
                // Uses the default profile, not the remote command one, so a custom remote command
                // profile does not change publisher QoS.
                _publisherQos = QosProvider.Default.GetPublisherQos(DefaultQosProfileString);
            }
            return _publisherQos;
        }
        
        internal override DataWriterQos GetDataWriterQos(string topicName)
        {
            if (!_writersQos.ContainsKey(topicName))
            {
                var writerQos = QosProvider.Default.GetDataWriterQosWithTopicName(GetRemoteCommandProfileString(), topicName);

                // Starts from the profile's lifespan policy so only its duration is replaced.
                var lifespan = writerQos.Lifespan;

                // For example, 3000 gives Duration.FromMilliseconds(3000), and 0 takes the else
                // branch. The ulong cast never sees a negative value because the constructor
                // rejects negatives.
                if (LifespanMilliseconds > 0)
                {
                    lifespan = lifespan.With( l => l.Duration = Duration.FromMilliseconds((ulong)LifespanMilliseconds));
                }
                else
                {
                    lifespan = lifespan.With( l => l.Duration = Duration.Infinite);
                }

                // The result of WithLifespan is assigned back, and this is the value that gets
                // cached.
                writerQos = writerQos.WithLifespan(lifespan);
              
                // The override is applied once per topic. Cached entries keep it because
                // LifespanMilliseconds is get-only.
                _writersQos.Add(topicName, writerQos);
                
                
            }
            
            return _writersQos[topicName];
        }

        internal override SubscriberQos GetSubscriberQos()
        {
            if (_subscriberQos is null)
            {
                // Like the publisher, the subscriber uses the default profile string.
                _subscriberQos = QosProvider.Default.GetSubscriberQos(DefaultQosProfileString);
            }
            return _subscriberQos;
        }

        internal override DataReaderQos GetDataReaderQos(string topicName)
        {
            if (!_readersQos.ContainsKey(topicName))
            {
                // Reader QoS is taken from the profile unchanged. No lifespan override is applied
                // on the reading side.
                var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(GetRemoteCommandProfileString(), topicName);
                _readersQos.Add(topicName, readerQos);
            }
            
            return _readersQos[topicName];
        }
        
        /// <summary>
        /// Yields "StdkQosLibrary::CustomRemoteCommandQosProfile" when the custom profile exists
        /// and "StdkQosLibrary::RemoteCommandQosProfile" otherwise.
        /// </summary>
        private string GetRemoteCommandProfileString()
        {
            var qosProfile = QosParser.QOS_LIBRARY + "::" + QosParser.REMOTE_COMMAND_QOS_PROFILE;
            if (_hasCustomRemoteCommandQosProfile)
            {
                qosProfile = QosParser.QOS_LIBRARY + "::" + QosParser.CUSTOM_REMOTE_COMMAND_QOS_PROFILE;
            }
            return qosProfile;

        }
    }
}
