/*
 * Runs ping round trips over the data bus. Initialize must be called first: it reuses or creates a
 * publisher on the STF-Ping topic and a subscriber on STF-Pong, both acknowledged in order, and
 * attaches the pong handler. Incoming pongs whose SourceId matches this participant become
 * PingTestResult values pushed into one shared subject. Each Ping call creates a fresh message id
 * and returns a PingResultObservable that filters the subject to that id and publishes the Ping
 * only when its first observer subscribes. Dispose detaches the pong handler.
 */
namespace DradeZa.Feed.Services.Internal.PingPong
{
    using System;
    using DataModel;
    using EnsureThat;
    using Infrastructure.Interfaces;
    using Infrastructure.Models;
    using DradeZa.Calvilia.Base.Logging.Interface;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using SampleInfoReader;

    internal class PingService : IPingService
    {
        private readonly IMetaChannelHandler _metaChannelHandler;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        /// <summary>
        /// Set by Initialize; it is the SourceId of outgoing pings and the filter that keeps only
        /// the pongs replying to this participant.
        /// </summary>
        private string _participantId;

        private IDataPublisher<Ping> _pingPublisher;
        private IDataSubscriber<Pong> _pongSubscriber;

        /// <summary>
        /// A single subject shared by every Ping call; each returned observable filters it by
        /// message id, so a pong reaches only the observers of its own ping.
        /// </summary>
        private readonly Subject<PingTestResult> _pongObservable;

        public PingService(
            IMetaChannelHandler metaChannelHandler,
            ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(metaChannelHandler, nameof(metaChannelHandler)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();

            _metaChannelHandler = metaChannelHandler;
            _loggingApplicationHandler = loggingApplicationHandler;
            _pongObservable = new Subject<PingTestResult>();
        }

        private void DoPing(Ping ping)
        {
            _pingPublisher.Publish(ping);
        }

        /// <inheritdoc />
        public void Initialize(string participantId)
        {
            Ensure.That(participantId, nameof(participantId)).IsNotNullOrEmpty();
            _participantId = participantId;

            // When PublisherExist returns true it fills _pingPublisher through the out parameter;
            // otherwise a new publisher is created and cast to the typed interface.
            if (!_metaChannelHandler.PublisherExist(out _pingPublisher))
            {
                _pingPublisher = (IDataPublisher<Ping>)_metaChannelHandler.CreatePublisher<Ping>(
                    new TransportChannelConfig
                    {
                        QoS = QosProfile.AcknowledgedInOrder,
                        TopicName = "STF-Ping"
                    });
            }

            if (!_metaChannelHandler.SubscriberExist(out _pongSubscriber))
            {
                _pongSubscriber = (IDataSubscriber<Pong>)_metaChannelHandler.CreateSubscriber<Pong>(new TransportChannelConfig
                {
                    QoS = QosProfile.AcknowledgedInOrder,
                    TopicName = "STF-Pong"
                });
            }

            // Initialized becomes true only after the handler is attached, and Ping refuses to run
            // until then.
            _pongSubscriber.DataInstanceUpdated += PingReplyReceived;
            Initialized = true;
        }

        private void PingReplyReceived(object sender, IDataInstanceUpdatedEventArgs<Pong> e)
        {
            // Pongs answering other participants' pings are ignored; the pong carries the original
            // SourceId, and the replier's id arrives in TargetId.
            if (e.DataSample.SourceId != _participantId)
            {
                return;
            }

            // The event args are cast to the concrete type to read transport sample info. Ping
            // times travel in the payload as Unix milliseconds, so 1000 becomes one second after
            // the epoch at UTC offset zero, while the pong times come from the sample info.
            var sampleInfoReader = new SampleInfoReader<Pong>(e as DataInstanceUpdatedEventArgs<Pong>);
            _pongObservable.OnNext(new PingTestResult
            {
                MessageId = e.DataSample.MessageId,
                ReplierId = e.DataSample.TargetId,
                PingSendTime = DateTimeOffset.FromUnixTimeMilliseconds(e.DataSample.PingSendTime),
                PingReceptionTime = DateTimeOffset.FromUnixTimeMilliseconds(e.DataSample.PingReceptionTime),
                PongSendTime = new DateTimeOffset(sampleInfoReader.GetSampleInfo().SendTime),
                PongReceptionTime = new DateTimeOffset(sampleInfoReader.GetSampleInfo().ReceiveTime)
            });
        }

        /// <inheritdoc />
        public IPingResultObservable Ping()
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            // A new GUID per call keeps results from different pings apart even when several are
            // pending at once.
            var messageId = Guid.NewGuid().ToString();
            var observable = _pongObservable.Where(x => x.MessageId == messageId);
            // Nothing is published here: the lambda runs when the returned observable gets its
            // first subscriber, so that observer is already registered when the reply can arrive.
            return new PingResultObservable(
                () => DoPing(new Ping { SourceId = _participantId, MessageId = messageId }),
                observable,
                _loggingApplicationHandler);
        }

        public void Dispose()
        {
            if (!Initialized)
            {
                return;
            }

            if (_pongSubscriber != null)
            {
                // Only the pong handler is detached; after this, existing PingResultObservable
                // instances receive no further results.
                _pongSubscriber.DataInstanceUpdated -= PingReplyReceived;
            }
        }

        public bool Initialized { get; private set; }
    }
}
