/*
 * Tracks which peers share a per-domain liveliness topic. It publishes the local ParticipantState
 * on that topic and stores peer samples in ConnectedParticipants. It also turns publication match
 * and unmatch notices into entries in NotConnectedParticipants, and raises Discovered, Updated or
 * Departed events as entries are added or changed. The expected call order is Initialize (topic
 * and two readers), then Enable (enable and publish), then Disable (publish and disable), then
 * DeInitialize or Dispose. Both dictionaries are keyed by instance handle and changed only through
 * AddOrUpdate, whose factories raise the events, so ConcurrentDictionary may run a factory more
 * than once under contention.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Base.ExceptionHandling.Interface;
    using Exception;
    using Manager;
    using Model;
    using QoS;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.Core.Status;
    using Renlarex.Dds.Domain;
    using Renlarex.Dds.Subscription;
    using Renlarex.Dds.Topics;
    using Subscriber;

    internal sealed partial class LivelinessTopicHandler : IDisposable
    {
        /// <summary>
        /// The domain id fills the placeholder, so domain 5 gives the topic name
        /// CalviliaLiveliness-5, and every participant in that domain meets on the same topic.
        /// </summary>
        internal const string CALVILIA_LIVELINESS_TOPIC_FORMAT = "CalviliaLiveliness-{0}";

        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        /// <summary>
        /// Every change event carries the local manager name, then the previous state, then the
        /// current state; the current state is the same object that is stored in the dictionary.
        /// </summary>
        public event EventHandler<MatchingParticipantChangedEventArgs> MatchingParticipantUpdated;

        /// <summary>
        /// Raised from the add path of ConnectedParticipants for an alive sample from another
        /// manager, with no previous state.
        /// </summary>
        public event EventHandler<MatchingParticipantChangedEventArgs> MatchingParticipantDiscovered;

        /// <summary>
        /// Raised from two paths: when a NotConnected entry is added while the reader has no
        /// matched publications (both states null), and when a stored entry gets a non-Connected
        /// status (current state null).
        /// </summary>
        public event EventHandler<MatchingParticipantChangedEventArgs> MatchingParticipantDeparted;

        /// <summary>
        /// Filled from received data samples; every entry stored from an alive sample has
        /// IsConnected set to true.
        /// </summary>
        public ConcurrentDictionary<InstanceHandle, ParticipantState> ConnectedParticipants { get; } =
            new ConcurrentDictionary<InstanceHandle, ParticipantState>();

        /// <summary>
        /// Filled from publication match and unmatch notices; entries hold a default state built
        /// from the manager name in the peer's locator.
        /// </summary>
        public ConcurrentDictionary<InstanceHandle, ParticipantState> NotConnectedParticipants { get; } =
            new ConcurrentDictionary<InstanceHandle, ParticipantState>();

        /// <summary>
        /// Written to the topic by PublishUpdatedLivelinessTopicData; its manager name is also
        /// compared with incoming samples to recognise this node's own sample.
        /// </summary>
        public ParticipantState LocalParticipantState { get; }

        /// <summary>
        /// Held only so it can be disposed; Initialize disposes any earlier instance before
        /// creating a new one.
        /// </summary>
        private IDisposable readerLivelinessInfo;

        public int GetMatchedPeersCount()
        {
            // A handle stored in both dictionaries is counted once in each, so the sum is not a
            // count of distinct peers.
            return this.ConnectedParticipants.Count + this.NotConnectedParticipants.Count;
        }

        /// <summary>
        /// Two readers share the topic: readerLiveliness carries the writer used for publishing,
        /// and the info reader alone has the listener that receives data events.
        /// </summary>
        public void Initialize(DomainParticipant domainParticipant, AbstractQosProfile profileLiveliness, AbstractQosProfile profileLivelinessInfo, int failoverStratum, IEnumerable<string> partitions)
        {
            // Stored before the wrapped action because both the action (default topic QoS, profile
            // lookup) and the error wrapper (DomainId) read it.
            this.managerParticipant = domainParticipant;

            var topicName = string.Format(CALVILIA_LIVELINESS_TOPIC_FORMAT, domainParticipant.DomainId);
            this.WrapAndRethrowDdsExceptions(
                nameof(this.readerLiveliness),
                topicName,
                () =>
                    {
                        // The topic uses the ParticipantState type name, has no listener and an
                        // empty status mask, so it raises no callbacks itself.
                        var topicLiveliness = domainParticipant.CreateTopic(
                            topicName,
                            ParticipantState.TypeName,
                            this.managerParticipant.GetDefaultTopicQos(),
                            null,
                            StatusMask.NONE);

                        // QoS comes from the liveliness profile name; with no listener and an
                        // empty mask, this reader is used for its writer and its
                        // matched-publication data.
                        this.readerLiveliness =
                            domainParticipant.ImplicitSubscriber.CreateDataReader(
                                topicLiveliness,
                                this.managerParticipant.GetQosProfileFromPath(profileLiveliness.QosProfileName),
                                null,
                                StatusMask.NONE);

                        this.readerLivelinessInfo?.Dispose();
                        this.readerLivelinessInfo =
                            domainParticipant.ImplicitSubscriber.CreateDataReader(
                                topicLiveliness,
                                this.managerParticipant.GetQosProfileFromPath(profileLivelinessInfo.QosProfileName),
                                this.listenerLivelinessInfoDataReader,
                                StatusMask.DATA_ON_READERS | StatusMask.DATA_AVAILABLE);
                    });

            // The local stratum and partitions are set only after the readers exist, so a provider
            // failure leaves them unchanged.
            this.LocalParticipantState.Stratum = failoverStratum;
            // ToList copies the partitions, so later changes to the caller's sequence do not reach
            // the published state.
            this.LocalParticipantState.PublishedPartitions = partitions.ToList();
        }

        /// <summary>
        /// Publishes the local state right after enabling, so peers see this node as soon as it is
        /// up.
        /// </summary>
        public void Enable()
        {
            // The publish call has its own wrapper, so a failure there is caught and wrapped again
            // by this outer wrapper.
            this.WrapAndRethrowDdsExceptions(
                nameof(LivelinessTopicHandler),
                string.Empty,
                () =>
                    {
                        if (!this.readerLiveliness.Enabled)
                        {
                            // The check makes a repeated Enable harmless: the reader is enabled
                            // once and later calls only republish.
                            this.readerLiveliness.Enable();
                        }

                        this.PublishUpdatedLivelinessTopicData();
                    });
        }

        public void DeInitialize()
        {
            // Only the participant reference is cleared; both readers stay alive until Dispose.
            this.managerParticipant = null;
        }

        /// <summary>
        /// The final state is published before the reader is disabled, because the writer is
        /// reached through that reader.
        /// </summary>
        public void Disable()
        {
            this.WrapAndRethrowDdsExceptions(
                nameof(LivelinessTopicHandler),
                string.Empty,
                () =>
                {
                    this.PublishUpdatedLivelinessTopicData();

                    // Disabling is skipped for an already disabled reader, so a second Disable
                    // only republishes the state.
                    if (this.readerLiveliness != null &&
                        this.readerLiveliness.Enabled)
                    {
                        this.readerLiveliness.Disable();
                    }
                });
        }

        /// <summary>
        /// Retries a failed write 5 times, waiting 200, 400, 800, 1600 and 3200 ms (6.2 s in
        /// total). The sixth failure is rethrown and wrapped, and the timestamp is refreshed before
        /// each attempt.
        /// </summary>
        internal void PublishUpdatedLivelinessTopicData()
        {
            this.WrapAndRethrowDdsExceptions(
                nameof(LivelinessTopicHandler),
                string.Empty,
                () =>
                {
                    // result ends the loop on success; iteration counts the retries left; timeSpan
                    // is doubled before each sleep, so the first wait is 200 ms, not 100.
                    bool result = false;
                    int iteration = 5;
                    var timeSpan = 100;
                    while(!result)
                    {
                        try
                        {
                            this.LocalParticipantState.Timestamp = DateTime.UtcNow;
                            this.readerLiveliness.StreamWriter.Write(this.LocalParticipantState);
                            result = true;
                        }
                        catch (Exception ex)
                        {
                            if (iteration > 0)
                            {
                                iteration--;
                                timeSpan = timeSpan * 2;
                                // Thread.Sleep blocks the caller, so Enable or Disable can be held
                                // up for the full 6.2 s when writes keep failing.
                                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 0, 0, timeSpan));
                                continue;
                            }
                            
                            // A bare throw keeps the original stack trace for the outer wrapper
                            // once iteration reaches zero.
                            throw;
                        }
                    }
                    
                });
        }

        /// <summary>
        /// Works on a clone so the stored state is separate from the received sample. A null clone
        /// drops the sample.
        /// </summary>
        private void OnMatchingParticipantDataAvailable(CalviliaSampleInfo sampleInfo, ParticipantState receivedState)
        {
            // The incoming sample itself is stamped too, so the caller's object also carries the
            // receive time.
            receivedState.SampleReceivedTime = DateTime.UtcNow;

            var receivedSample = receivedState.Clone();
            if (receivedSample == null)
            {
                return;
            }

            receivedSample.IsConnected = true;
            // Copied onto the clone so that the stored state and the incoming sample share the
            // same receive instant.
            receivedSample.SampleReceivedTime = receivedState.SampleReceivedTime;

            // A participant that is not alive and not yet known is not added.
            if ((sampleInfo.ViewState & ViewState.ALIVE_MASK) == 0 && !this.ConnectedParticipants.ContainsKey(sampleInfo.InstanceHandle))
            {
                return;
            }

            // Modify existing state or add to inventory
            this.ConnectedParticipants.AddOrUpdate(
                sampleInfo.InstanceHandle,
                (theHandle) =>
                    {
                        if ((sampleInfo.ViewState & ViewState.ALIVE_MASK) != 0)
                        {
                            // The local node's own sample is stored but does not raise Discovered;
                            // names are compared ignoring case.
                            if (!this.LocalParticipantState.BusNetworkManagerName
                                     .Equals(
                                         receivedSample.BusNetworkManagerName,
                                         StringComparison.CurrentCultureIgnoreCase))
                            {
                                this.MatchingParticipantDiscovered?.Invoke(
                                    this,
                                    new MatchingParticipantChangedEventArgs(
                                        this.LocalParticipantState.BusNetworkManagerName,
                                        null,
                                        receivedSample));
                            }

                            return receivedSample;
                        }

                        // A null value is stored if this runs for a sample that is not alive; the
                        // early return above leaves that only when the handle vanished between the
                        // check and this call.
                        return null;
                    },
                (theHandle, theFoundState) => this.OnParticipantDataUpdated(sampleInfo, receivedSample, theFoundState));
        }

        /// <summary>
        /// A departure is raised with no peer state when the reader has no matched publications
        /// left.
        /// </summary>
        private void OnMatchingParticipantUpdated(CalviliaSampleInfo sampleInfo, ConnectionStatus connectionStatus, string busNetworkManagerName)
        {
            // The add path builds a fresh default state, while the update path passes the stored
            // entry to OnParticipantConnectionStatusUpdated, so the name argument is used only
            // when the handle is new.
            this.NotConnectedParticipants.AddOrUpdate(
                sampleInfo.InstanceHandle,
                (theHandle) =>
                    {
                        if ((sampleInfo.ViewState & ViewState.ALIVE_MASK) != 0)
                        {
                            // The count is read before the new entry is stored, so a departure
                            // with no states fires when this reader currently matches no
                            // publications at all.
                            if (!(this.readerLiveliness.MatchedPublications.Count > 0))
                            {
                                this.MatchingParticipantDeparted?.Invoke(
                                    this,
                                    new MatchingParticipantChangedEventArgs(
                                        this.LocalParticipantState.BusNetworkManagerName,
                                        null,
                                        null));
                            }

                            // The entry holds only the manager name and the connection status,
                            // because no data sample has been received for this peer at this
                            // point.
                            return this.createDefaultParticipantState(busNetworkManagerName, connectionStatus);
                        }

                        return null;
                    },
                (theHandle, theFoundState) => this.OnParticipantConnectionStatusUpdated(sampleInfo, connectionStatus, theFoundState));
        }

        /// <summary>
        /// Lifecycle and publishing calls run through this wrapper. Any exception is turned, by the
        /// exception handler, into a BusNetworkException built by the factory below, together with
        /// log properties and a DDS context.
        /// </summary>
        private void WrapAndRethrowDdsExceptions(
           string ddsCallInfo,
           string topic,
           Action ddsAction)
        {
            try
            {
                ddsAction.Invoke();
            }
            catch (System.Exception e)
            {
                // The call info and topic become log properties; Enable, Disable and publishing
                // pass an empty topic, so only Initialize records a topic name.
                var properties = new List<KeyValuePair<string, string>>
                                     {
                                         new KeyValuePair<string, string>(Constants.LogPropDdsCallInfo, ddsCallInfo),
                                         new KeyValuePair<string, string>(Constants.LogPropDdsTopic, topic),
                                     };

                // Relies on managerParticipant, so wrapping fails with a null reference after
                // DeInitialize.
                this.exceptionHandler.WrapAndRethrowAsGenericException(
                    e,
                    (exception, innerExceptionMessage) => new BusNetworkException(
                        $"<b>Bus provider</b> exception occured: <i>{exception.GetType().FullName}</i>, <b>Inner exception</b>: <i>{innerExceptionMessage}</i>.",
                        exception,
                        $"Provider error details: domain {this.managerParticipant.DomainId}, operation: {ddsCallInfo}.",
                        $"Check PROVIDER HINTS FOR DATABASE CONNECTIVITY issues above...",
            @"<Table><Row><Cell prominent=""1"" >Possible cause:</Cell><Cell>DDS internal problem</Cell></Row><Row><Cell prominent=""1"">What to check:</Cell><Cell></Cell></Row><Row><Cell prominent=""1"">Possible solution:</Cell><Cell>Please report this trouble ticket to CALVILIA team. Don't forget to send manager logs</Cell></Row></Table>"),
                    this.GetType().Name,
                    properties,
                    new DdsExceptionContext(this.readerLiveliness, nameof(LivelinessTopicHandler), this.managerParticipant.DomainId, topic));
            }
        }

        [ExcludeFromCodeCoverage]
        public void Dispose()
        {
            // The reader is disposed only after the participant reference has been cleared.
            this.DeInitialize();
            // readerLiveliness keeps its reference after disposal, whereas readerLivelinessInfo is
            // nulled so a later Initialize does not dispose it a second time.
            this.readerLiveliness?.Dispose();
            this.readerLivelinessInfo?.Dispose();
            this.readerLivelinessInfo = null;
        }

        /// <summary>
        ///     Called when publication matched with this subscription.
        /// </summary>
        /// <param name="writer">Remote writer</param>
        private void OnPublicationMatched(DataWriter writer)
        {
            // Only the first matched subscription is looked at, and peers without a locator are
            // ignored.
            var matchedPeer = writer.MatchedSubscriptions
                                    .Select(x => this.readerLiveliness.GetMatchedPublicationData(x))
                                    .FirstOrDefault();

            // When the writer has no matched subscriptions, matchedPeer is null; the
            // null-conditional then yields null and the method returns early.
            if (string.IsNullOrWhiteSpace(matchedPeer?.UserData.BusNetworkLocator))
            {
                return;
            }

            // Only the first element of the unpacked locator, the manager name, is used; the
            // second is discarded.
            var (masterName, _) = CalviliaSerialized.UnpackLocator(matchedPeer.UserData.BusNetworkLocator);

            // A synthetic sample info is built for the peer's key with alive states, a minimum
            // timestamp and zero counts, and the peer is reported as Connected.
            this.OnMatchingParticipantUpdated(
                new CalviliaSampleInfo(
                    new SampleInfo(
                        matchedPeer.Key.ToInstanceHandle(),
                        ViewState.ALIVE,
                        InstanceState.ALIVE,
                        SampleState.NOT_READ,
                        DateTime.MinValue,
                        0,
                        0,
                        0,
                        false,
                        0)),
                ConnectionStatus.Connected,
                masterName);
        }

        /// <summary>
        ///     Called when publication unmatched with this subscription.
        /// </summary>
        /// <param name="unmatchedWriter">Remote writer</param>
        private void OnPublicationUnmatched(DataWriter unmatchedWriter)
        {
            // A null writer means every matched publication is treated as unmatched.
            var isOnlyReaderCall = (unmatchedWriter == null);
            // Only a non-null writer whose handle is among this reader's matched publications
            // counts as an unmatched reader.
            var isUnmatchedReader = !isOnlyReaderCall &&
                                    this.readerLiveliness.MatchedPublications.Contains(unmatchedWriter.InstanceHandle);

            // Every matched publication of this reader is visited, not only the unmatched writer,
            // and each one that has a locator is reported with Unknown status.
            this.readerLiveliness.MatchedPublications.ForEach(
                pub =>
                    {
                        var matchedData = this.readerLiveliness.GetMatchedPublicationData(pub);

                        if (string.IsNullOrWhiteSpace(matchedData?.UserData.BusNetworkLocator))
                        {
                            return;
                        }

                        var (masterName, _) = CalviliaSerialized.UnpackLocator(matchedData.UserData.BusNetworkLocator);

                        // The handle comes from the publication data key, the same way
                        // OnPublicationMatched derives it, so both paths address the same
                        // dictionary entry.
                        var handle = matchedData.Key.ToInstanceHandle();

                        // Both branches make the same update call; the difference is whether the
                        // peer was removed from ConnectedParticipants first.
                        if ((isOnlyReaderCall || isUnmatchedReader) &&
                            this.ConnectedParticipants.TryRemove(handle, out _))
                        {
                            // Because of short-circuit evaluation, TryRemove runs only when the
                            // condition's first part is true; after removal the peer remains only
                            // in NotConnectedParticipants.
                            this.OnMatchingParticipantUpdated(
                                new CalviliaSampleInfo(
                                    new SampleInfo(
                                        handle,
                                        ViewState.ALIVE,
                                        InstanceState.ALIVE,
                                        SampleState.NOT_READ,
                                        DateTime.MinValue,
                                        0,
                                        0,
                                        0,
                                        false,
                                        0)),
                                ConnectionStatus.Unknown,
                                masterName);
                        }
                        else
                        {
                            this.OnMatchingParticipantUpdated(
                                new CalviliaSampleInfo(
                                    new SampleInfo(
                                        handle,
                                        ViewState.ALIVE,
                                        InstanceState.ALIVE,
                                        SampleState.NOT_READ,
                                        DateTime.MinValue,
                                        0,
                                        0,
                                        0,
                                        false,
                                        0)),
                                ConnectionStatus.Unknown,
                                masterName);
                        }
                    });
        }

        /// <summary>
        /// Returns the value AddOrUpdate stores for an already known handle in
        /// NotConnectedParticipants.
        /// </summary>
        private ParticipantState OnParticipantConnectionStatusUpdated(
            CalviliaSampleInfo sampleInfo,
            ConnectionStatus connectionStatus,
            ParticipantState updatedParticipantInfo)
        {
            // For other view states the stored entry is kept as it was and no event fires.
            if ((sampleInfo.ViewState & (ViewState.NEW_MASK | ViewState.NOT_NEW_MASK)) == 0)
            {
                return updatedParticipantInfo;
            }

            // No matter if there was an update or an insertion we have to update the metadata
            var updatedState = updatedParticipantInfo.Clone();
            // Only Connected counts as connected; Unknown, which is what unmatch notices pass,
            // yields false and therefore a departure.
            updatedState.IsConnected = connectionStatus == ConnectionStatus.Connected;
            // The stamp is taken here, since connection notices carry no received sample time.
            updatedState.SampleReceivedTime = DateTime.UtcNow;

            // A connected status raises Updated; any other status raises Departed with a null
            // current state.
            if (updatedState.IsConnected)
            {
                this.MatchingParticipantUpdated?.Invoke(
                    this,
                    new MatchingParticipantChangedEventArgs(
                        this.LocalParticipantState.BusNetworkManagerName,
                        updatedParticipantInfo,
                        updatedState));
            }
            else
            {
                // The previous state is passed so handlers can still tell which peer left, while
                // the current state is null.
                this.MatchingParticipantDeparted?.Invoke(
                    this,
                    new MatchingParticipantChangedEventArgs(
                        this.LocalParticipantState.BusNetworkManagerName,
                        updatedParticipantInfo,
                        null));
            }    

            // The clone replaces the stored entry, so the object given to handlers as the current
            // state is the one kept in the dictionary.
            return updatedState;
        }

        /// <summary>
        /// Returns the value AddOrUpdate stores for an already known handle in
        /// ConnectedParticipants, built from the newly received sample rather than from the stored
        /// one.
        /// </summary>
        private ParticipantState OnParticipantDataUpdated(
            CalviliaSampleInfo sampleInfo,
            ParticipantState receivedState,
            ParticipantState updatedParticipantInfo)
        {
            // Any view state other than NEW or NOT_NEW leaves the stored state unchanged and
            // raises no event.
            if ((sampleInfo.ViewState & (ViewState.NEW_MASK | ViewState.NOT_NEW_MASK)) == 0)
            {
                return updatedParticipantInfo;
            }

            // No matter if there was an update or an insertion we have to update the metadata
            var updatedState = receivedState.Clone();
            updatedState.IsConnected = true;
            // Carried over from the received sample rather than restamped, so it reflects when the
            // data arrived.
            updatedState.SampleReceivedTime = receivedState.SampleReceivedTime;

            // Raised on every NEW or NOT_NEW sample for a known handle, even when the content is
            // unchanged.
            this.MatchingParticipantUpdated?.Invoke(
                this,
                new MatchingParticipantChangedEventArgs(
                    this.LocalParticipantState.BusNetworkManagerName,
                    updatedParticipantInfo,
                    updatedState));

            return updatedState;
        }
    }
}
