/*
 * Keeps the shared participant-configuration topic on the meta channel open so that participants
 * can be removed from it. Initialize reuses the handler's existing publisher for
 * ParticipantConfiguration, or creates one with reliable, transient-local QoS on the handler's
 * meta-channel multicast group. RemoveParticipant works only after Initialize. Reconfigure is
 * passed to the handler and depends only on the handler's own readiness.
 */
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.Internal;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal
{
    internal class MetaChannelManager : IMetaChannelManager
    {
        public bool Initialized { get; private set; }
        private readonly IInternalMetaChannelHandler _metaChannelHandler;
        private IDataPublisher<ParticipantConfiguration> _metaConfigTopicPublisher;


        public MetaChannelManager(IInternalMetaChannelHandler metaChannelHandler)
        {
            _metaChannelHandler = metaChannelHandler;
        }

        public void Initialize()
        {
            // When the handler already has a publisher for this data type, the out argument
            // supplies it and no new one is created.
            if (!_metaChannelHandler.PublisherExist(out _metaConfigTopicPublisher))
                _metaConfigTopicPublisher =
                    (IDataPublisher<ParticipantConfiguration>)_metaChannelHandler.CreatePublisher<ParticipantConfiguration>(new TransportChannelConfig()
                    {
                        QoS = QosProfile.Reliable_with_transient_local_durability,
                        TopicName = "STF-ParticipantConfiguration",
                        MultiCastGroup = _metaChannelHandler.MetaChannelMultiCastGroup
                    });

            Initialized = true;
        }

        public void RemoveParticipant(string participantId)
        {
            Ensure.That(Initialized, nameof(Initialized)).IsTrue();
            // Only Id is set, so the delete is keyed by participant id alone; before Initialize
            // the Ensure check above fails instead of reaching a null publisher.
            _metaConfigTopicPublisher.Delete(new ParticipantConfiguration() { Id = participantId });
        }

        public void Reconfigure()
        {
            // This checks the handler's Initialized flag, not this manager's, so Reconfigure does
            // not need Initialize to have run here.
            Ensure.That(_metaChannelHandler.Initialized, nameof(_metaChannelHandler.Initialized)).IsTrue();
            _metaChannelHandler.Reconfigure();
        }
    }
}
