/*
 * Failover/failback manager for manual mode, where mastership comes only from the configured
 * stratum or from having no peers. A peer is checked for a compatible mode, its stratum is
 * tracked, and a double-master error is raised when this backup sees a stratum-0 peer while it
 * believes no lower stratum exists. Peer stratum changes and departures update LowerKnownStratum,
 * which decides whether a backup may publish. Enable and Disable only republish the local state,
 * and publisher registration and takeover do nothing.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using System;
    using System.Linq;
    using Exception;
    using Handler;
    using Model;
    using Publisher;
    using Renlarex.Dds.Core;

    internal class ManualFailoverManualFailbackManager : FailoverFailbackManagerBase
    {
        /// <summary>
        /// With Stratum at -1 and one connected peer this is not master, while Stratum 0 makes it
        /// master no matter how many peers are connected.
        /// </summary>
        public override bool IsMaster => (this.Mode == FailoverFailbackMode.Manual) &&
                                         ((this.LivelinessTopicHandler.ConnectedParticipants.Count == 0) || (this.Stratum == 0));

        /// <summary>
        /// A backup with Stratum 2 publishes while LowerKnownStratum is 0 or -1, but not once it is
        /// 1.
        /// </summary>
        public override bool IsPublicationEnabled => this.IsMaster ||
                                                     ((this.Stratum > 0) &&
                                                      (this.LowerKnownStratum <= 0));

        public override void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
            base.Initialize(domainId, livelinessTopicHandler);
        }

        public override void Enable()
        {
            this.PublishUpdatedState();
        }

        public override void Disable()
        {
            this.PublishUpdatedState();
        }

        public override void DeInitialize()
        {
            base.DeInitialize();
        }

        public override void RegisterPublisher(AbstractPublisher publisher)
        {
            // not needed and not supported for manual failover and failback
        }

        public override void UnregisterPublisher(AbstractPublisher publisher)
        {
            // not needed and not supported for manual failover and failback
        }

        public override void PerformTakeover()
        {
            // not needed and not supported for manual failover and failback
        }

        protected override void LivelinessTopicHandlerOnMatchingParticipantDiscovered(object sender, MatchingParticipantChangedEventArgs args)
        {
            // A missing state or an incompatible mode stops here; incompatibility has already been
            // raised and reported by CheckModeCompatibility.
            if ((args.LastKnownParticipantState == null) ||
                !this.CheckModeCompatibility(args.LastKnownParticipantState))
            {
                return;
            }

            this.UpdateHighestKnownStratum(args.LastKnownParticipantState);

            // A positive local stratum with no known lower stratum, facing a stratum-0 peer, means
            // two masters exist.
            if ((this.Stratum > 0) &&
                (this.LowerKnownStratum <= 0) &&
                (args.LastKnownParticipantState.Stratum == 0))
            {
                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs($"{args.BusNetworkManagerName}"));
                Logger.LogCriticalOpenClosedPeers(this, args.BusNetworkManagerName, "Double master condition");
            }
        }

        protected override void LivelinessTopicHandlerOnMatchingParticipantUpdated(object sender, MatchingParticipantChangedEventArgs args)
        {
            if ((args.CurrentParticipantState != null) && this.CheckModeCompatibility(args.CurrentParticipantState))
            {
                this.UpdateHighestKnownStratum(args.CurrentParticipantState);
                if ((this.Stratum > 0) &&
                    (this.LowerKnownStratum <= 0) &&
                    (args.CurrentParticipantState.Stratum == 0))
                {
                    this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs($"{args.BusNetworkManagerName}"));
                    Logger.LogCriticalOpenClosedPeers(this, args.BusNetworkManagerName, "Double master condition");
                }
            }

            // The lifted comparison counts a null current state as a change, as long as a last
            // known state exists.
            var isStratumUpdate = (args.LastKnownParticipantState != null) &&
                                  (args.LastKnownParticipantState.Stratum != args.CurrentParticipantState?.Stratum);

            // Continues only for a stratum update when the local stratum is 0 or below and
            // IsMaster is false.
            if (!isStratumUpdate || (this.Stratum > 0) || this.IsMaster)
            {
                return;
            }

            // Losing a peer's stratum 0 clears the known lower stratum to -1.
            if (args.LastKnownParticipantState.Stratum == 0)
            {
                this.LowerKnownStratum = -1;
            }
            else if (args.LastKnownParticipantState.Stratum < this.LowerKnownStratum)
            {
                // Picks the smallest positive stratum among connected peers other than the old
                // value. With LowerKnownStratum 2, an old stratum of 1 and connected strata {1,
                // 3}, it becomes 3, and with no candidates it becomes -1.
                var possibleLowerStrata = (from peerState in this.LivelinessTopicHandler.ConnectedParticipants.Values
                                           where peerState.Stratum > 0
                                              && peerState.Stratum != args.LastKnownParticipantState.Stratum
                                           select peerState.Stratum);
                this.LowerKnownStratum = possibleLowerStrata.Any() ?
                                             possibleLowerStrata.Min() :
                                             -1;
            }
        }

        protected override void LivelinessTopicHandlerOnMatchingParticipantDeparted(object sender, MatchingParticipantChangedEventArgs args)
        {
            // Only the departure of a stratum-0 peer can change LowerKnownStratum.
            if ((args.LastKnownParticipantState == null) ||
                (args.LastKnownParticipantState.Stratum != 0))
            {
                return;
            }

            // The value is reset only when no remaining connected peer is at stratum 0.
            if (!this.LivelinessTopicHandler.ConnectedParticipants.Values.Any(peerState => peerState.Stratum == 0))
            {
                this.LowerKnownStratum = -1;
            }
        }
    }
}
