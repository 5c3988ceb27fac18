/*
 * Sends published and removed messages to a message store, tagged with where they came from. Init
 * must run first: it keeps the participant configuration and names the store after the
 * participant. WriteEntry and WriteRemovedEntry then share one private Write that finds the
 * message's topic and forwards everything, using fallbacks for missing values. The activation
 * switch lives in the store itself, so setting Activated here and on the store is the same switch.
 */
using System;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Publisher.Api.InternalServices
{
    /// <summary>
    /// Writes every published and removed message to the message store while message logging is
    /// activated. The domain, stratum and participant name come from the participant config given to
    /// Init; topic name and QoS from the topic configuration carrying the message's transport type.
    /// </summary>
    internal class MessageLoggingHandler : IMessageLoggingHandler
    {
        private readonly IStore _store;
        /// <summary>
        /// Set only by Init; Write reads it only once Initialized is true, so it is never null
        /// there.
        /// </summary>
        private IParticipantConfig _participantConfig;

        public MessageLoggingHandler(IStore store)
        {
            Ensure.That(store, nameof(store)).IsNotNull();
            _store = store;
        }

        public bool Initialized { get; private set; }

        public bool Activated
        {
            get => _store.Activated;
            set => _store.Activated = value;
        }

        public void Init(IParticipantConfig config)
        {
            Ensure.That(config, nameof(config)).IsNotNull();
            _participantConfig = config;
            // A null Configuration leaves the store name null but still counts as initialized.
            _store.Name = config.Configuration?.ParticipantName;
            Initialized = true;
        }

        public void WriteEntry<T>(T message) where T : IDataTransportType
        {
            Write(message, false);
        }

        public void WriteRemovedEntry<T>(T message) where T : IDataTransportType
        {
            Write(message, true);
        }

        private void Write<T>(T message, bool deleted) where T : IDataTransportType
        {
            // Calls made before Init, while inactive or with a null message write nothing and
            // raise no error.
            if (!Activated || !Initialized || message == null)
            {
                return;
            }

            var configuration = _participantConfig.Configuration;
            var type = message.GetType();
            // A topic matches on the full or the short type name, ignoring case; when several
            // match, the first in list order wins.
            var topic = configuration?.TopicConfigurations?.FirstOrDefault(p =>
                string.Equals(p.TransportTypeName, type.FullName, StringComparison.InvariantCultureIgnoreCase) ||
                string.Equals(p.TransportTypeName, type.Name, StringComparison.InvariantCultureIgnoreCase));

            // Fallbacks apply when the configuration or topic is missing: domain 0, the short type
            // name as topic, null QoS, stratum -1 and a null participant name. Example: a message
            // of type Foo with no matching topic is stored under "Foo" with null QoS.
            _store.Write(
                configuration?.DomainId ?? 0,
                topic?.TopicName ?? type.Name,
                topic?.QosProfile.ToString(),
                configuration?.FailoverStratum ?? -1,
                configuration?.ParticipantName,
                deleted,
                message);
        }
    }
}
