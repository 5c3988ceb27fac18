using System.Linq;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Internal.Util;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    /// <summary>
    /// Performs an automatic fail-over, so when a bus network manager has a higher stratum it takes over. Master status is regained as soon as at least one bus network manager with a lower stratum is available
    /// Automatic failover with manual failback.
    /// </summary>
    internal class AutoFailoverManualFailbackManager : FailoverFailbackManagerBase
    {
        public override bool IsMaster => this.ownState.FailoverFailbackMode == FailoverFailbackMode.AutoFailover || this.ownState.IsMaster;

        /// <summary>
        /// Unlike auto-failback, publishing depends only on the connection status and not on master
        /// status.
        /// </summary>
        public override bool IsPublicationEnabled => this.ownState.ConnectionStatus == ConnectionStatus.Enabled;

        public override void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
            this.DoInitialize(domainId, livelinessTopicHandler);
        }

        public override void DeInitialize()
        {
            this.DoDeInitialize();
        }

        public override void Enable()
        {
            this.DoEnable();
        }

        public override void Disable()
        {
            this.DoDisable();
        }

        public override void UnregisterPublisher(Publisher.AbstractPublisher publisher)
        {
            this.DoUnregisterPublisher(publisher);
        }

        public override void RegisterPublisher(Publisher.AbstractPublisher publisher)
        {
            this.DoRegisterPublisher(publisher);
        }

        public override void PerformTakeover()
        {
            this.DoPerformTakeover(null);
        }


        protected override void LivelinessTopicHandlerOnMatchingParticipantDiscovered(object sender, MatchingParticipantChangedEventArgs args)
        {
            this.DoAutoFailOver(args.ChangedParticipantState, false, isDeparted: false, wasFailoverFailbackModeChanged: false);
        }

        protected override void LivelinessTopicHandlerOnMatchingParticipantUpdated(object sender, MatchingParticipantChangedEventArgs args)
        {
            // Liveliness topic supports only preservation of publications (boq amongst others). Note: Master lost is undetectable by subscribers!
            this.DoPreserveOrTakeOverPublications(args.ChangedParticipantState, false);

            // Only continues when the update includes this manager's own state and the manager is
            // in AutoFailover mode. Otherwise there is nothing to step down from.
            if (!args.ChangedParticipantState.Any(p => ReferenceEquals(p, this.ownState)) || this.ownState.FailoverFailbackMode != FailoverFailbackMode.AutoFailover)
                return;

            // Only automatic failover depicted, because manual failback will not lead to same cache being announced different. The control of the other bus network manager is regained with a single threaded TAKEOVER command.
            var otherForeignStrongerStratumBndStates = this.bndStates.Where(
                p => !p.IsMaster && p.FailoverStratum < this.ownState.FailoverStratum && p.ConnectionStatus == ConnectionStatus.Enabled
            ).ToArray();
            // int.MaxValue is the "none" value, so with no candidates the check below never
            // passes. For example, candidate values {2,5} give 2, which steps down when the own
            // HighestKnownStratum is 3.
            var earliestActiveConnection = otherForeignStrongerStratumBndStates.Length > 0 ? otherForeignStrongerStratumBndStates.Min(p => p.HighestKnownStratum) : int.MaxValue;

            if (earliestActiveConnection < this.ownState.HighestKnownStratum)
                this.DoFail(SoftwareDeactivationDetailKind.BusNetworkManagerHigherStratumDetected, FailoverFailbackElevationReasonKind.Unknown, null);
        }

        /// <summary>
        /// Same departure handling as the auto-failback manager. Cache preservation is gated on
        /// clear-cache support, and failover always runs.
        /// </summary>
        protected override void LivelinessTopicHandlerOnMatchingParticipantDeparted(object sender, MatchingParticipantChangedEventArgs args)
        {
            // Liveliness topic supports only preservation of publications (boq amongst others), which is internal to DDS
            if (this.IsClearCacheSupported)
                this.DoPreserveOrTakeOverPublications(args.ChangedParticipantState, isDeparted: true);

            this.DoAutoFailOver(args.ChangedParticipantState, true, isDeparted: true, wasFailoverFailbackModeChanged: false);
        }
    }
}
