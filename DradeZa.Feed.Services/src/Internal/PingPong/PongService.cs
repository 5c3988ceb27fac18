/*
 * Listens on the "STF-Ping" topic and, for each ping from another participant, publishes a reply
 * on "STF-Pong". The reply is addressed back to the sender through SourceId and stamped with this
 * participant's id as TargetId. Initialize must run first: it reuses or creates the two channels
 * through the channel handler and attaches PingReceived. The ping's send and receive times come
 * from the transport's sample info for the incoming ping and travel as Unix milliseconds, which
 * PingService turns back into DateTimeOffset values.
 */
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Services.Internal.PingPong;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using System;
using DradeZa.Feed.Services.Internal.SampleInfoReader;

namespace DradeZa.Feed.Services.Internal.PingPong
{
    /// <summary>
    /// Answers pings from other participants with a pong carrying the ping's id and its send and
    /// reception times.
    /// </summary>
    internal class PongService : IPongService
    {
        private readonly IMetaChannelHandler _metaChannelHandler;
        private string _participantId;
        /// <summary>
        /// Both channel fields are set only by Initialize and stay null before it, so PingReceived
        /// depends on Initialize having run.
        /// </summary>
        private IDataSubscriber<Ping> _pingSubscriber;
        private IDataPublisher<Pong> _pongPublisher;

        public PongService(
            IMetaChannelHandler metaChannelHandler)
        {
            Ensure.That(metaChannelHandler, nameof(metaChannelHandler)).IsNotNull();

            _metaChannelHandler = metaChannelHandler;
        }

        /// <inheritdoc />
        public void Initialize(
            // ReSharper disable once InconsistentNaming
            string participantId)
        {
            // No empty check here unlike PingService; a null id matches only pings whose SourceId
            // is also null.
            _participantId = participantId;

            // An existing pong publisher on the channel handler is reused; a new one is created
            // only when none exists, with the same acknowledged in-order QoS used for pings.
            if (!_metaChannelHandler.PublisherExist(out _pongPublisher))
            {
                _pongPublisher = (IDataPublisher<Pong>)_metaChannelHandler.CreatePublisher<Pong>(new TransportChannelConfig
                {
                    QoS = QosProfile.AcknowledgedInOrder,
                    TopicName = "STF-Pong",
                });
            }
            if (!_metaChannelHandler.SubscriberExist(out _pingSubscriber))
            {
                _pingSubscriber = (IDataSubscriber<Ping>)_metaChannelHandler.CreateSubscriber<Ping>(
                    new TransportChannelConfig
                    {
                        QoS = QosProfile.AcknowledgedInOrder,
                        TopicName = "STF-Ping",
                    });
            }

            // Initialize has no guard, so a second call attaches PingReceived again and each ping
            // is answered twice.
            _pingSubscriber.DataInstanceUpdated += PingReceived;
            Initialized = true;
        }

        private void PingReceived(object sender, IDataInstanceUpdatedEventArgs<Ping> e)
        {
            // A participant does not answer its own pings.
            if (e.DataSample.SourceId == _participantId)
            {
                return;
            }
            var ping = e.DataSample;
            var sampleInfoReader = new SampleInfoReader<Ping>(e as DataInstanceUpdatedEventArgs<Ping>);
            // SourceId is copied from the ping so the pinging PingService keeps only its own
            // replies, and MessageId lets it match the reply to one Ping call; millisecond
            // conversion truncates, so 12.7 ms past a second becomes 12.
            _pongPublisher.Publish(new Pong
            {
                MessageId = ping.MessageId,
                SourceId = ping.SourceId,
                TargetId = _participantId,
                PingSendTime = new DateTimeOffset(sampleInfoReader.GetSampleInfo().SendTime).ToUnixTimeMilliseconds(),
                PingReceptionTime = new DateTimeOffset(sampleInfoReader.GetSampleInfo().ReceiveTime).ToUnixTimeMilliseconds(),
            });
        }

        /// <inheritdoc />
        public bool Initialized { get; private set; }
    }
}
