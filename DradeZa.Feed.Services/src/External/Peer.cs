/*
 * Represents one remote participant as a HealthStateItem, built from its configuration with its
 * Id, name, failover group and enabled topic names. Heartbeats from the feed and from the meta
 * channel are both turned into HealthStateUpdate records stamped with the local reception time.
 * The health state kind is mapped to the Healthiness used in published summaries. IsChanged is set
 * by the handlers and by Peers, and Peers.TriggerUpdate clears it after publishing.
 */
using System;
using System.Linq;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;
using DradeZa.Feed.Services.Internal.HealthState;

namespace DradeZa.Feed.Services.External
{
    internal class Peer : HealthStateItem
    {
        #region Constructors

        /// <summary>
        /// Only enabled topics are passed to the base class. A null topic list becomes an empty
        /// array.
        /// </summary>
        public Peer(IParticipantConfig configuration, PeerType peerType) :
            base(configuration.Id, configuration.Configuration.ParticipantName, configuration.Configuration.FailoverGroupName,
                configuration.Configuration.TopicConfigurations?.Where(t => t.Enabled).Select(t => t.TopicName).ToArray() ?? Array.Empty<string>())
        {
            EnsureArg.IsNotNull(configuration, nameof(configuration));

            Id = configuration.Id;
            Configuration = configuration;
            PeerType = peerType;
        }

        #endregion

        #region Properties

        public string Id { get; private set; }

        public IParticipantConfig Configuration { get; private set; }

        public PeerType PeerType { get; private set; }

        /// <summary>
        /// Starts as true, so the first TriggerUpdate after a compatible peer is added publishes a
        /// state even before any heartbeat arrives.
        /// </summary>
        public bool IsChanged { get; set; } = true;

        public bool IsCurrentSource => CurrentSource;
        #endregion

        #region Methods

        /// <summary>
        /// A heartbeat on the feed itself, carrying its own cycle duration.
        /// </summary>
        public bool Update(Heartbeat heartbeat)
        {
            // Reception is local DateTime.Now. Peers.DisconnectedTimedOutPeers compares TimeOut
            // against the same local clock.
            return Update(new HealthStateUpdate
            {
                Reception = DateTime.Now,
                ParticipantId = heartbeat.ParticipantId,
                TimeStamp = heartbeat.TimeStamp,
                Kind = HealthStateUpdateKind.FEED,
                CycleDuration = heartbeat.CycleDuration
            });
        }

        /// <summary>
        /// A heartbeat on the meta channel, sent once a second.
        /// </summary>
        public bool Update(ParticipantHeartbeat participantHeartbeat)
        {
            return Update(new HealthStateUpdate
            {
                Reception = DateTime.Now,
                ParticipantId = participantHeartbeat.Id,
                Kind = HealthStateUpdateKind.META_CHANNEL,
                TimeStamp = participantHeartbeat.LastSend,
                CycleDuration = 1000
            });
        }

        /// <summary>
        /// Sets whether this peer is its cluster's current source; true when that changed.
        /// </summary>
        public bool IsCurrentSourceChanged(bool isCurrentSource)
        {
            return CurrentSourceChange(isCurrentSource);
        }

        /// <summary>
        /// Marks the peer disconnected (expected: DisconnectedDown, else DisconnectedCrashed);
        /// true when its state or current source changed.
        /// </summary>
        public bool TryDisconnected(bool expected)
        {
            // The kind and source flag are captured before Disconnected runs so the change can be
            // detected afterwards. For example, a Healthy current source returns true. A peer
            // whose kind and source flag are both left unchanged by Disconnected returns false.
            var previousKind = HealthStateKind;
            var wasSource = CurrentSource;
            Disconnected(expected);
            return previousKind != HealthStateKind || wasSource != CurrentSource;
        }

        /// <summary>
        /// The health state reported for this peer in the summary.
        /// </summary>
        public Healthiness GetHealthiness()
        {
            // Starting and Reconnecting both count as DISTURBED. Down maps to UNKNOWN, and any
            // kind not listed maps to UNDEFINED.
            switch (HealthStateKind)
            {
                case ParticipantHealthStateKind.Healthy:
                    return Healthiness.HEALTHY;
                case ParticipantHealthStateKind.Starting:
                case ParticipantHealthStateKind.Reconnecting:
                    return Healthiness.DISTURBED;
                case ParticipantHealthStateKind.DisconnectedDown:
                case ParticipantHealthStateKind.DisconnectedCrashed:
                    return Healthiness.DISCONNECTED;
                case ParticipantHealthStateKind.Down:
                    return Healthiness.UNKNOWN;
                default:
                    return Healthiness.UNDEFINED;
            }
        }
        #endregion
    }
}
