using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Internal.Util;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    /// <summary>
    /// Performs an automatic fail-over, so when a bus network manager has a higher stratum it takes over. Master status is regained as soon as at least one bus network manager with a lower stratum is available
    /// Automatic failover with automatic failback.
    /// </summary>
    internal sealed class AutoFailoverAutoFailbackManager : FailoverFailbackManagerBase
    {
        /// <summary>
        /// In AutoFailover mode this manager always reports itself as master, whatever the
        /// announced IsMaster flag says.
        /// </summary>
        public override bool IsMaster => this.ownState.FailoverFailbackMode == FailoverFailbackMode.AutoFailover || this.ownState.IsMaster;

        /// <summary>
        /// Publishing needs both master status and an Enabled connection, so a disabled manager
        /// stays silent even while it is master.
        /// </summary>
        public override bool IsPublicationEnabled => this.IsMaster && this.ownState.ConnectionStatus == ConnectionStatus.Enabled;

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


        /// <summary>
        /// A newly discovered participant can change which manager should be master, so the
        /// failover decision runs again at once.
        /// </summary>
        protected override void LivelinessTopicHandlerOnMatchingParticipantDiscovered(object sender, MatchingParticipantChangedEventArgs args)
        {
            this.DoAutoFailOver(args.ChangedParticipantState, false, isDeparted: false, wasFailoverFailbackModeChanged: false);
        }

        protected override void LivelinessTopicHandlerOnMatchingParticipantUpdated(object sender, MatchingParticipantChangedEventArgs args)
        {
            // Liveliness topic supports only preservation of publications (boq amongst others). Note: Master lost is undetectable by subscribers!
            this.DoPreserveOrTakeOverPublications(args.ChangedParticipantState, false);
            this.DoAutoFailOver(args.ChangedParticipantState, false, isDeparted: false, wasFailoverFailbackModeChanged: false);
        }

        /// <summary>
        /// Cached publications are preserved or taken over only when clearing the cache is
        /// supported. The failover decision runs in every case, so a departed master is still
        /// replaced.
        /// </summary>
        protected override void LivelinessTopicHandlerOnMatchingParticipantDeparted(object sender, MatchingParticipantChangedEventArgs args)
        {
            // Liveliness topic supports only preservation of publications (boq amongst others), which is internal to DDS
            if(this.IsClearCacheSupported)
                this.DoPreserveOrTakeOverPublications(args.ChangedParticipantState, isDeparted: true);

            this.DoAutoFailOver(args.ChangedParticipantState, true, isDeparted: true, wasFailoverFailbackModeChanged: false);
        }
    }
}
