/*
 * Mirrors the middleware's monitoring data into the bus. A second DDS participant in the
 * monitoring domain subscribes to thirteen monitoring topics: six carry entity descriptions and
 * seven carry entity statistics. One background thread blocks on a WaitSet and passes each reader
 * that has new data to its own Treat method. Those methods match every sample, by sanitized handle
 * string, against the manager's own participant, senders and receivers, and write it into their
 * MonitoringInfo. Five kinds of description are also cached, so RegisterPublisher and
 * RegisterSubscriber can fill in endpoints created later. Dispose wakes the thread with a guard
 * condition before it releases the DDS entities.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using renlarex.dds.monitoring;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler
{
    /// <summary>
    /// Owns every DDS entity it creates: the participant, its subscriber, thirteen typed readers
    /// and their status conditions, one guard condition, one wait set and one thread. The manager
    /// passed in is only borrowed. Its endpoint lists and MonitoringInfo objects are written to
    /// here, but they are never created or disposed here. All setup happens in the constructor, so
    /// an instance is already receiving monitoring data by the time the caller gets it.
    /// </summary>
    internal sealed class MonitoringHandler : IDisposable
    {
        // QoS Values
        private const string MONITORING_QOS_LIBRARY = "CalviliaQosLibrary";
        private const string MONITORING_QOS_PROFILE = "DefaultMonitoringProfile";
        /// <summary>
        /// This is the only QoS name passed to the QosProvider in this class. Participant,
        /// subscriber, topic and reader QoS all come from this single profile, and the reader QoS
        /// is further resolved per topic name.
        /// </summary>
        private const string MONITORING_QOS_FULL_PROFILE = "CalviliaQosLibrary::DefaultMonitoringProfile";

        // Topics for Monitoring
        private const string PARTICIPANT_DESCRIPTION_TOPIC_NAME = "renlarex/dds/monitoring/domainParticipantDescription";

        /// <summary>
        /// Each topic-name constant is used in three places: to create or look up the topic, to
        /// resolve that topic's reader QoS, and as the entity name in any BusNetworkException
        /// context. Editing one constant changes all three together.
        /// </summary>
        private const string TOPIC_DESCRIPTION_TOPIC_NAME = "renlarex/dds/monitoring/topicDescription";

        private const string PUBLISHER_DESCRIPTION_TOPIC_NAME = "renlarex/dds/monitoring/publisherDescription";

        private const string SUBSCRIBER_DESCRIPTION_TOPIC_NAME = "renlarex/dds/monitoring/subscriberDescription";

        private const string DATAREADER_DESCRIPTION_TOPIC_NAME = "renlarex/dds/monitoring/dataReaderDescription";

        private const string DATAWRITER_DESCRIPTION_TOPIC_NAME = "renlarex/dds/monitoring/dataWriterDescription";

        /// <summary>
        /// The names from here on belong to statistics topics. Their samples are attached to live
        /// endpoints or to the manager only, and are never stored in a cache, unlike the
        /// description topics above.
        /// </summary>
        private const string PARTICIPANT_STATISTICS_TOPIC_NAME = "renlarex/dds/monitoring/domainParticipantEntityStatistics";

        private const string TOPIC_STATISTICS_TOPIC_NAME = "renlarex/dds/monitoring/topicEntityStatistics";

        private const string DATAREADER_STATISTICS_TOPIC_NAME = "renlarex/dds/monitoring/dataReaderEntityStatistics";

        /// <summary>
        /// Samples on this topic describe one data reader per matched writer. They are keyed by
        /// datareader_key, so they reach receivers through the same handle match as plain reader
        /// statistics.
        /// </summary>
        private const string DATAREADER_MATCHED_PUBLICATIONS_TOPIC_NAME = "renlarex/dds/monitoring/dataReaderEntityMatchedPublicationStatistics";

        private const string DATAWRITER_STATISTICS_TOPIC_NAME = "renlarex/dds/monitoring/dataWriterEntityStatistics";

        private const string DATAWRITER_MATCHED_SUBSCRIPTIONS_TOPIC_NAME = "renlarex/dds/monitoring/dataWriterEntityMatchedSubscriptionStatistics";

        /// <summary>
        /// This is the third writer-side statistics topic. Like the other two, its samples carry
        /// datawriter_key and are matched against the handles of senders' data writers.
        /// </summary>
        private const string DATAWRITER_MATCHED_SUBSCRIPTIONS_LOCATORS_TOPIC_NAME = "renlarex/dds/monitoring/dataWriterEntityMatchedSubscriptionWithLocatorStatistics";

        /// <summary>
        /// Borrowed, not owned. It supplies the bus participant whose handle identifies this
        /// application, the four endpoint lists scanned by the Treat methods, the MonitoringInfo
        /// objects that receive the data, and the logging used by the worker loop and by Dispose.
        /// </summary>
        private readonly BusNetworkManager _manager = null;

        /// <summary>
        /// Read for MonitoringDomainId when the participant is created, and for BusManagerName and
        /// the domain ids that go into every BusNetworkException context built by the reader
        /// initializers.
        /// </summary>
        private readonly BusConnectionParameters _parameters = null;

        /// <summary>
        /// Fixed once in the constructor and never reassigned. TreatParticipantDescription and
        /// TreatParticipantStatistics compare each sample's sanitized key to this text, so only
        /// samples about the manager's own bus participant are kept.
        /// </summary>
        private readonly string _participantHandle = null;

        /// <summary>
        /// Null until InitializeParticipant succeeds, and null again after Dispose. Every
        /// monitoring topic, the subscriber and all readers are created through this participant,
        /// which is why Dispose releases it last.
        /// </summary>
        private Renlarex.Dds.Domain.DomainParticipant _participant = null;

        /// <summary>
        /// Parent of all thirteen monitoring readers. It is created and enabled before any reader,
        /// so each CreateDataReader call has an enabled factory to attach to.
        /// </summary>
        private Renlarex.Dds.Subscription.Subscriber _subscriber = null;

        /// <summary>
        /// Holds the cancel guard condition plus thirteen reader status conditions. Dispose sets
        /// this field to null only when the worker thread has joined in time; otherwise the wait
        /// set stays referenced.
        /// </summary>
        private WaitSet _waitSet = null;

        /// <summary>
        /// Runs DoThreadActivity. It is the only thread that takes samples and calls the Treat
        /// methods, so no two Treat methods ever run at the same time.
        /// </summary>
        private Thread _thread = null;

        /// <summary>
        /// Only Dispose sets this flag, as its final step. OnBusNetworkErrorDetected, both Register
        /// methods and the top of the worker loop read it, so they stop doing work once disposal
        /// has completed.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// The only attached condition that is not tied to a reader. Dispose raises its trigger to
        /// wake the worker out of Wait, and only that raised trigger makes the worker return.
        /// </summary>
        private GuardCondition _cancelCondition = null;

        // Description objects for monitoring
        private DataReader<DomainParticipantDescription> _participantDescriptionReader = null;

        /// <summary>
        /// Each StatusCondition field is the built-in status condition of the reader declared just
        /// before it. All are filled in InitializeWaitSet, then used only as identities that are
        /// compared with what Wait returns, and finally detached in Dispose.
        /// </summary>
        private StatusCondition _participantDescriptionCondition = null;
        /// <summary>
        /// Its samples fill _topicDescriptions and the TopicDescription of every sender or receiver
        /// whose topic name and topic handle both match the sample.
        /// </summary>
        private DataReader<TopicDescription> _topicDescriptionReader = null;
        private StatusCondition _topicDescriptionCondition = null;
        /// <summary>
        /// Its samples feed _publisherDescriptions and the PublisherDescription of senders.
        /// Receivers are never scanned for these samples.
        /// </summary>
        private DataReader<PublisherDescription> _publisherDescriptionReader = null;
        private StatusCondition _publisherDescriptionCondition = null;
        /// <summary>
        /// Its samples reach receivers only, matched on each receiver's DdsSubscriber handle, and
        /// they also fill _subscriberDescriptions.
        /// </summary>
        private DataReader<SubscriberDescription> _subscriberDescriptionReader = null;
        private StatusCondition _subscriberDescriptionCondition = null;
        /// <summary>
        /// Its samples are matched on receivers' data reader handles, not on their subscriber
        /// handles, and they are cached in _dataReaderDescriptions.
        /// </summary>
        private DataReader<DataReaderDescription> _dataReaderDescriptionReader = null;
        private StatusCondition _dataReaderDescriptionCondition = null;
        /// <summary>
        /// Its samples are matched on senders' data writer handles and cached in
        /// _dataWriterDescriptions.
        /// </summary>
        private DataReader<DataWriterDescription> _dataWriterDescriptionReader = null;
        private StatusCondition _dataWriterDescriptionCondition = null;

        // Statistics objects for monitoring
        private DataReader<DomainParticipantEntityStatistics> _participantStatisticsReader = null;
        /// <summary>
        /// Statistics conditions are fetched, narrowed to DataAvailable and attached exactly as the
        /// description conditions are. Their readers differ only in which endpoints the samples
        /// reach.
        /// </summary>
        private StatusCondition _participantStatisticsCondition = null;
        /// <summary>
        /// Topic statistics are matched on topic name and then topic handle across all four
        /// endpoint lists, so senders and receivers alike can receive them.
        /// </summary>
        private DataReader<TopicEntityStatistics> _topicStatisticsReader = null;
        private StatusCondition _topicStatisticsCondition = null;
        /// <summary>
        /// Reader statistics go to receivers only, matched on datareader_key against each
        /// receiver's data reader handle.
        /// </summary>
        private DataReader<DataReaderEntityStatistics> _dataReaderStatisticsReader = null;
        private StatusCondition _dataReaderStatisticsCondition = null;
        /// <summary>
        /// A reader with several matched writers can produce several samples with the same
        /// datareader_key. Each one overwrites the previous value on the receiver.
        /// </summary>
        private DataReader<DataReaderEntityMatchedPublicationStatistics> _dataReaderMatchedPublicationsReader = null;
        private StatusCondition _dataReaderMatchedPublicationsCondition = null;
        /// <summary>
        /// Writer statistics go to senders only, matched on datawriter_key against each sender's
        /// data writer handle.
        /// </summary>
        private DataReader<DataWriterEntityStatistics> _dataWriterStatisticsReader = null;
        private StatusCondition _dataWriterStatisticsCondition = null;
        /// <summary>
        /// As with reader matches, several matched readers of one writer each yield a sample, and
        /// the last one taken is the value left on the sender.
        /// </summary>
        private DataReader<DataWriterEntityMatchedSubscriptionStatistics> _dataWriterMatchedSubscriptionsReader = null;
        private StatusCondition _dataWriterMatchedSubscriptionsCondition = null;
        /// <summary>
        /// The same datawriter_key match applies to this reader's samples; only the MonitoringInfo
        /// property they are written to differs.
        /// </summary>
        private DataReader<DataWriterEntityMatchedSubscriptionWithLocatorStatistics> _dataWriterMatchedSubscriptionsLocatorsReader = null;
        private StatusCondition _dataWriterMatchedSubscriptionsLocatorsCondition = null;


        /// <summary>
        /// Raised through OnBusNetworkErrorDetected in two cases: when the participant or
        /// subscriber cannot be created, and whenever the worker loop catches an exception.
        /// Handlers run on the thread pool, so they may run after the raising code has moved on,
        /// and their order relative to each other is not fixed.
        /// </summary>
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        /// <summary>
        /// Nothing is reported after disposal.
        /// </summary>
        private void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            // The flag is set only at the very end of Dispose. Errors raised while Dispose is
            // still releasing entities are therefore still delivered.
            if (_disposed)
            {
                return;
            }

            // The delegate is copied to a local first so that a handler removed concurrently is
            // not invoked on null.
            EventHandler<BusNetworkErrorEventArgs> handler = this.BusNetworkErrorDetected;
            // With no subscriber the event is simply not raised. In the worker loop, the logged
            // warning is then the only trace of the failure.
            if (handler != null)
            {
                // Handlers run on the thread pool, so a slow or throwing subscriber cannot block
                // or end the monitoring thread.
                Task.Run(() => handler(this, e));
            }
        }

        // KeyvValue descriptions
        private readonly ConcurrentDictionary<string, TopicDescription> _topicDescriptions =
            new ConcurrentDictionary<string, TopicDescription>();

        /// <summary>
        /// These caches are keyed by the sanitized handle string of each description's entity_key.
        /// Treat methods add or replace entries for valid samples and remove entries for invalid
        /// ones, while the Register methods only read. ConcurrentDictionary lets the worker thread
        /// write while caller threads read.
        /// </summary>
        private readonly ConcurrentDictionary<string, PublisherDescription> _publisherDescriptions =
            new ConcurrentDictionary<string, PublisherDescription>();

        /// <summary>
        /// Filled only by TreatSubscriberDescription and read only by RegisterSubscriber, which
        /// looks it up with the receiver's DdsSubscriber handle.
        /// </summary>
        private readonly ConcurrentDictionary<string, SubscriberDescription> _subscriberDescriptions =
            new ConcurrentDictionary<string, SubscriberDescription>();

        /// <summary>
        /// Filled only by TreatDataReaderDescription and read by RegisterSubscriber, which looks it
        /// up with the receiver's data reader handle.
        /// </summary>
        private readonly ConcurrentDictionary<string, DataReaderDescription> _dataReaderDescriptions =
            new ConcurrentDictionary<string, DataReaderDescription>();

        /// <summary>
        /// Filled only by TreatDataWriterDescription and read by RegisterPublisher, which looks it
        /// up with the sender's data writer handle.
        /// </summary>
        private readonly ConcurrentDictionary<string, DataWriterDescription> _dataWriterDescriptions =
            new ConcurrentDictionary<string, DataWriterDescription>();


        /// <summary>
        /// The manager's bus participant must already exist, because its InstanceHandle is read in
        /// this constructor before any monitoring entity is created.
        /// </summary>
        public MonitoringHandler(BusNetworkManager manager, BusConnectionParameters parameters)
        {
            // Both arguments are rejected up front. A null manager would otherwise first fail at
            // the handle read below, with a less useful error.
            Guard.ArgumentNotNull(manager, nameof(manager));
            Guard.ArgumentNotNull(parameters, nameof(parameters));

            this._manager = manager;
            this._parameters = parameters;

            // The sanitized handle string of the bus participant, computed once, is the key used
            // to pick out this application's own participant from the monitoring samples.
            this._participantHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(_manager.DomainParticipant.InstanceHandle));

            // All readers are created and the worker thread is started inside the constructor. An
            // exception from a topic or reader step leaves the object partly built.
            this.Initialize();
        }

        /// <summary>
        /// This attaches any already cached topic, publisher and writer descriptions to a new
        /// sender. Descriptions that arrive later are attached by the Treat methods. Missing cache
        /// entries are skipped without error.
        /// </summary>
        internal void RegisterPublisher(AbstractPublisher pub)
        {
            // A call after Dispose does nothing and leaves the sender's MonitoringInfo exactly as
            // it was.
            if (_disposed)
            {
                return;
            }

            // Keys are sanitized handle strings, the same form used when the caches are filled.
            // Lookups only succeed if both sides sanitize alike.
            var sanitizedTopicKey = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.topicInstanceHandle));
            // Worked case: a topic description with key K arrived earlier, and pub's topic handle
            // also sanitizes to K, so the lookup hits and the sender gets it now. If nothing has
            // arrived yet, the property keeps its previous value until TreatTopicDescription
            // assigns it.
            if (_topicDescriptions.TryGetValue(sanitizedTopicKey, out var desc))
            {
                pub.MonitoringInfo.TopicDescription = desc;
            }

            // pub.DdsPublisher and pub.DdsDataWriterUntyped are dereferenced without a null check,
            // so a sender's DDS entities must exist before it is registered. The Treat methods, by
            // contrast, skip endpoints whose entities are still null.
            var sanitizedPublisherKey = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsPublisher.InstanceHandle));
            if (_publisherDescriptions.TryGetValue(sanitizedPublisherKey, out var pDesc))
            {
                pub.MonitoringInfo.PublisherDescription = pDesc;
            }

            // The writer description is keyed by the data writer's own handle rather than the
            // publisher's. The three lookups are independent, and any subset of them can hit.
            var sanitizedDataWriterKey = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
            if (_dataWriterDescriptions.TryGetValue(sanitizedDataWriterKey, out var dwDesc))
            {
                pub.MonitoringInfo.DataWriterDescription = dwDesc;
            }
        }

        /// <summary>
        /// This attaches cached topic, subscriber and reader descriptions to a new receiver.
        /// Descriptions not yet received are left unset until their sample arrives.
        /// </summary>
        internal void RegisterSubscriber(AbstractSubscriber sub)
        {
            // A call after Dispose does nothing and leaves the receiver's MonitoringInfo
            // untouched.
            if (_disposed)
            {
                return;
            }

            // These are the same three lookups as in RegisterPublisher, using the receiver's
            // topic, subscriber and data reader handles. The topic cache is shared by both kinds
            // of endpoint, so a sender and a receiver on one topic handle get the same cached
            // description.
            var sanitizedTopicKey = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
            if (_topicDescriptions.TryGetValue(sanitizedTopicKey, out var desc))
            {
                sub.MonitoringInfo.TopicDescription = desc;
            }

            // sub.DdsSubscriber and sub.DdsDataReaderUntyped are dereferenced directly, so both
            // must be set before the receiver is registered.
            var sanitizedSubscriberKey = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsSubscriber.InstanceHandle));
            if (_subscriberDescriptions.TryGetValue(sanitizedSubscriberKey, out var sDesc))
            {
                sub.MonitoringInfo.SubscriberDescription = sDesc;
            }

            // The reader description is keyed by the data reader handle. A receiver can therefore
            // hold a subscriber description without a reader description, or the reverse.
            var sanitizedDataReaderKey = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsDataReaderUntyped.InstanceHandle));
            if (_dataReaderDescriptions.TryGetValue(sanitizedDataReaderKey, out var drDesc))
            {
                sub.MonitoringInfo.DataReaderDescription = drDesc;
            }
        }

        /// <summary>
        /// The order matters: the participant must exist before the subscriber, and all readers
        /// must exist before InitializeWaitSet reads their status conditions and starts the thread.
        /// </summary>
        private void Initialize()
        {
            // If any step throws, the steps after it do not run, and no thread exists yet, because
            // the wait set and the thread are created only in the last step.
            this.InitializeParticipant();
            this.InitializeSubscriber();

            // Every reader initializer throws when its topic or reader cannot be obtained.
            // Reaching InitializeWaitSet therefore means all thirteen reader fields are non-null.
            this.InitializeParticipantDescription();
            this.InitializeTopicDescription();
            this.InitializePublisherDescription();
            this.InitializeSubscriberDescription();
            this.InitializeDataReaderDescription();
            this.InitializeDataWriterDescription();

            // The statistics readers come after the description readers. A failure in any of them
            // leaves the description readers already created and enabled.
            this.InitializeParticipantStatistics();
            this.InitializeTopicStatistics();
            this.InitializeDataReaderStatistics();
            this.InitializeDataReaderMatchedPublicationsStatistics();
            this.InitializeDataWriterStatistics();
            this.InitializeDataWriterMatchedSubscriptionsStatistics();
            this.InitializeDataWriterMatchedSubscriptionsLocatorsStatistics();

            // This must come last, because it dereferences every reader field and starts
            // dispatching at once.
            this.InitializeWaitSet();
        }

        /// <summary>
        /// The monitoring participant lives in its own domain, MonitoringDomainId, with QoS from
        /// the full monitoring profile name. It is separate from the bus participant owned by the
        /// manager.
        /// </summary>
        private void InitializeParticipant()
        {
            // The participant QoS is resolved from the default provider by the library::profile
            // name. The same name is reused for every later QoS lookup in this class.
            var participantQos = QosProvider.Default.GetDomainParticipantQos(MONITORING_QOS_FULL_PROFILE);

            // The domain id comes from MonitoringDomainId, which may or may not equal BusDomainId.
            // Either way this is a second participant, distinct from the one the manager holds.
            this._participant = DomainParticipantFactory.Instance.CreateParticipant(_parameters.MonitoringDomainId,
                participantQos);

            // Without a participant nothing else can be created, so a null result stops
            // construction immediately instead of failing later in the subscriber step.
            if (this._participant == null)
            {
                // An error is reported here, and construction stops.
                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs("Cannot create the monitoring participant entity."));
                throw new InvalidOperationException("Cannot create the monitoring participant entity.");
            }

            // In DDS a child entity can only be enabled once its factory is enabled. This call
            // must therefore precede the Enable calls on the subscriber and on every reader.
            this._participant.Enable();
        }

        private void InitializeSubscriber()
        {
            // The subscriber QoS comes from the same profile as the participant QoS.
            var subscriberQos = QosProvider.Default.GetSubscriberQos(MONITORING_QOS_FULL_PROFILE);

            // A null subscriber is handled like a null participant: error event plus
            // InvalidOperationException. Topic and reader failures later raise BusNetworkException
            // instead.
            this._subscriber = this._participant.CreateSubscriber(subscriberQos);

            if (this._subscriber == null)
            {
                // An error is reported here, and construction stops.
                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs("Cannot create the monitoring subscriber entity."));
                throw new InvalidOperationException("Cannot create the monitoring subscriber entity.");
            }

            // The subscriber is enabled before any reader is created, so each reader's own Enable
            // call is allowed.
            this._subscriber.Enable();
        }

        private void InitializeWaitSet()
        {
            // The wait set is used only by the worker thread's Wait and, after a successful join,
            // by Dispose.
            this._waitSet = new WaitSet();
            // A new guard condition starts untriggered, so the first Wait returns only when a
            // reader has data or Dispose raises the trigger.
            this._cancelCondition = new GuardCondition();

            // This is a background thread, so it never keeps the process alive on its own.
            this._thread = new Thread(this.DoThreadActivity);
            this._thread.IsBackground = true;

            // The cancel guard condition is attached first, so Dispose can always wake the wait.
            this._waitSet.AttachCondition(this._cancelCondition);

            // Each reader's status condition is fetched once and kept in a field, because the
            // dispatch loop identifies a wakeup's source by comparing references with these
            // fields.
            this._participantDescriptionCondition = this._participantDescriptionReader.StatusCondition;
            // Only DataAvailable is enabled, so the wait wakes just for new samples or instance
            // changes, not for other reader statuses.
            this._participantDescriptionCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._participantDescriptionCondition);

            this._topicDescriptionCondition = this._topicDescriptionReader.StatusCondition;
            // The same three steps repeat for each reader: fetch its condition, narrow it to
            // DataAvailable, attach it. A reader left out of this sequence would never be drained.
            this._topicDescriptionCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._topicDescriptionCondition);

            this._publisherDescriptionCondition = this._publisherDescriptionReader.StatusCondition;
            this._publisherDescriptionCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._publisherDescriptionCondition);

            this._subscriberDescriptionCondition = this._subscriberDescriptionReader.StatusCondition;
            this._subscriberDescriptionCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._subscriberDescriptionCondition);

            this._dataReaderDescriptionCondition = this._dataReaderDescriptionReader.StatusCondition;
            this._dataReaderDescriptionCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._dataReaderDescriptionCondition);

            this._dataWriterDescriptionCondition = this._dataWriterDescriptionReader.StatusCondition;
            this._dataWriterDescriptionCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._dataWriterDescriptionCondition);

            // From here the seven statistics readers get the identical treatment, after the six
            // description readers.
            this._participantStatisticsCondition = this._participantStatisticsReader.StatusCondition;
            this._participantStatisticsCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._participantStatisticsCondition);

            this._topicStatisticsCondition = this._topicStatisticsReader.StatusCondition;
            this._topicStatisticsCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._topicStatisticsCondition);

            this._dataReaderStatisticsCondition = this._dataReaderStatisticsReader.StatusCondition;
            this._dataReaderStatisticsCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._dataReaderStatisticsCondition);

            this._dataReaderMatchedPublicationsCondition = this._dataReaderMatchedPublicationsReader.StatusCondition;
            this._dataReaderMatchedPublicationsCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._dataReaderMatchedPublicationsCondition);

            this._dataWriterStatisticsCondition = this._dataWriterStatisticsReader.StatusCondition;
            this._dataWriterStatisticsCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._dataWriterStatisticsCondition);

            this._dataWriterMatchedSubscriptionsCondition = this._dataWriterMatchedSubscriptionsReader.StatusCondition;
            this._dataWriterMatchedSubscriptionsCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._dataWriterMatchedSubscriptionsCondition);

            this._dataWriterMatchedSubscriptionsLocatorsCondition = this._dataWriterMatchedSubscriptionsLocatorsReader.StatusCondition;
            this._dataWriterMatchedSubscriptionsLocatorsCondition.EnabledStatuses = StatusMask.DataAvailable;
            this._waitSet.AttachCondition(this._dataWriterMatchedSubscriptionsLocatorsCondition);

            // The thread is started only after every condition is attached. Starting earlier would
            // let Wait miss readers attached later.
            this._thread.Start();
        }

        /// <summary>
        /// If the type is not yet registered on this participant, the topic is created. Otherwise
        /// an existing topic of that name is looked up. A null result from either path is turned
        /// into a BusNetworkException.
        /// </summary>
        private void InitializeParticipantDescription()
        {
            // One of the two branches below assigns this. A null from either branch is caught by
            // the single check that follows them.
            ITopicDescription topic;
            // Both branches give MonitoringDomainId, which is used only to build the error
            // context.
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            // The registered name of the generated type. It decides between creating and looking
            // up the topic, and here it is also passed to CreateTopic.
            var typeName = DomainParticipantDescriptionSupport.Instance.DynamicType.Name;

            // Registration of the type stands in for whether the topic exists. A registered type
            // means a topic with this name is expected on the participant; an unregistered one
            // means it must be created now.
            if(!this._participant.IsTypeRegistered(typeName))
            {
                // Topic QoS is resolved from the profile alone, without the topic name that the
                // reader QoS lookup below adds.
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                // This is the only creation call that passes the type name explicitly. The other
                // topics use the type's default name.
                topic = this._participant.CreateTopic<DomainParticipantDescription>(PARTICIPANT_DESCRIPTION_TOPIC_NAME, typeName, topicQos);
            }
            else
            {
                // A null result here leads to the same create_topic error as a failed creation, so
                // the resulting message does not say which path produced it.
                topic = this._participant.LookupTopicDescription(PARTICIPANT_DESCRIPTION_TOPIC_NAME);
            }

            if (topic == null)
            {
                // The context carries the manager name, the domain id computed above, the
                // monitoring participant and the topic name. GetSanitizedMessage is given the
                // operation key create_topic.
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, PARTICIPANT_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            // The reader QoS is resolved with the topic name, so topic filters in the profile can
            // give each monitoring topic its own settings.
            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, PARTICIPANT_DESCRIPTION_TOPIC_NAME);

            // The reader is created on the monitoring subscriber, so it lives in the monitoring
            // domain and never on the bus participant.
            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, PARTICIPANT_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            // The cast relies on the reader having been created for the typed topic above.
            this._participantDescriptionReader = (DataReader<DomainParticipantDescription>)dataReader;

            // The field is stored before Enable, so it is already set if Enable throws. The reader
            // delivers no samples until it is enabled.
            dataReader.Enable();
        }

        /// <summary>
        /// Builds the reader whose samples TreatTopicDescription caches and assigns. It follows the
        /// same create-or-look-up, per-topic reader QoS and throw-on-null steps as the participant
        /// description reader.
        /// </summary>
        private void InitializeTopicDescription()
        {
            ITopicDescription topic;
            // Worked case: with BusDomainId 0 and MonitoringDomainId 2, the values differ and the
            // else branch gives 2. With both equal to 2, the first branch gives 2 as well.
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            // Here this name is used only for the registration check.
            var typeName = TopicDescriptionSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<TopicDescription>(TOPIC_DESCRIPTION_TOPIC_NAME, topicQos);
            }else
            {
                topic = this._participant.LookupTopicDescription(TOPIC_DESCRIPTION_TOPIC_NAME);
            }           

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, TOPIC_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            // The reader QoS is looked up with this topic's name, so the profile can set this
            // reader apart from the other twelve.
            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, TOPIC_DESCRIPTION_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, TOPIC_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            // Treat methods read samples through the typed field. This cast is the point where the
            // untyped reader becomes usable there.
            this._topicDescriptionReader = (DataReader<TopicDescription>)dataReader;

            dataReader.Enable();
        }

        /// <summary>
        /// Builds the reader behind TreatPublisherDescription, whose samples become senders'
        /// PublisherDescription values and entries in the publisher cache.
        /// </summary>
        private void InitializePublisherDescription()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = PublisherDescriptionSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                // The topic is created with QoS from the profile and the type's default name. Its
                // samples are later matched against senders only.
                topic = this._participant.CreateTopic<PublisherDescription>(PUBLISHER_DESCRIPTION_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(PUBLISHER_DESCRIPTION_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, PUBLISHER_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, PUBLISHER_DESCRIPTION_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, PUBLISHER_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            // Stored before Enable, the order shared by all six description readers.
            this._publisherDescriptionReader = (DataReader<PublisherDescription>)dataReader;
            dataReader.Enable();
        }

        /// <summary>
        /// Builds the reader behind TreatSubscriberDescription. A failure at its topic or reader
        /// step throws BusNetworkException naming this topic, and the statistics readers after it
        /// are then never created.
        /// </summary>
        private void InitializeSubscriberDescription()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = SubscriberDescriptionSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<SubscriberDescription>(SUBSCRIBER_DESCRIPTION_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(SUBSCRIBER_DESCRIPTION_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, SUBSCRIBER_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, SUBSCRIBER_DESCRIPTION_TOPIC_NAME);

            // Only a null result counts as failure here. Any reader returned is stored and enabled
            // as is.
            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, SUBSCRIBER_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            this._subscriberDescriptionReader = (DataReader<SubscriberDescription>)dataReader;
            dataReader.Enable();
        }

        /// <summary>
        /// Builds the reader for data reader descriptions. These are matched against receivers'
        /// DdsDataReaderUntyped handles, not their subscriber handles.
        /// </summary>
        private void InitializeDataReaderDescription()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = DataReaderDescriptionSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<DataReaderDescription>(DATAREADER_DESCRIPTION_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(DATAREADER_DESCRIPTION_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAREADER_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            // The QoS is again resolved per topic name, so this reader can differ from the
            // subscriber description reader even though both serve receivers.
            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, DATAREADER_DESCRIPTION_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAREADER_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            this._dataReaderDescriptionReader = (DataReader<DataReaderDescription>)dataReader;
            dataReader.Enable();
        }

        /// <summary>
        /// Builds the last description reader, whose samples are matched against senders'
        /// DdsDataWriterUntyped handles. On success all six description fields are set.
        /// </summary>
        private void InitializeDataWriterDescription()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = DataWriterDescriptionSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<DataWriterDescription>(DATAWRITER_DESCRIPTION_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(DATAWRITER_DESCRIPTION_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAWRITER_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, DATAWRITER_DESCRIPTION_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAWRITER_DESCRIPTION_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            this._dataWriterDescriptionReader = (DataReader<DataWriterDescription>)dataReader;
            dataReader.Enable();
        }

        /// <summary>
        /// First of the seven statistics readers. Its samples carry participant_key and are
        /// filtered against _participantHandle, so only statistics for this application's bus
        /// participant reach the manager.
        /// </summary>
        private void InitializeParticipantStatistics()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = DomainParticipantEntityStatisticsSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<DomainParticipantEntityStatistics>(PARTICIPANT_STATISTICS_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(PARTICIPANT_STATISTICS_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, PARTICIPANT_STATISTICS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, PARTICIPANT_STATISTICS_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, PARTICIPANT_STATISTICS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            // Here the reader is enabled before it is stored in the field. The description readers
            // do the reverse, and both orders work because the thread starts later.
            dataReader.Enable();

            this._participantStatisticsReader = (DataReader<DomainParticipantEntityStatistics>)dataReader;
        }

        /// <summary>
        /// Builds the topic statistics reader. TreatTopicStatistics matches its samples on
        /// topic_name and topic_key across all four endpoint lists.
        /// </summary>
        private void InitializeTopicStatistics()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = TopicEntityStatisticsSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<TopicEntityStatistics>(TOPIC_STATISTICS_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(TOPIC_STATISTICS_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, TOPIC_STATISTICS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, TOPIC_STATISTICS_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, TOPIC_STATISTICS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            dataReader.Enable();

            this._topicStatisticsReader = (DataReader<TopicEntityStatistics>)dataReader;
        }

        /// <summary>
        /// Builds the data reader statistics reader. Its samples are keyed by datareader_key and go
        /// to receivers only.
        /// </summary>
        private void InitializeDataReaderStatistics()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = DataReaderEntityStatisticsSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<DataReaderEntityStatistics>(DATAREADER_STATISTICS_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(DATAREADER_STATISTICS_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAREADER_STATISTICS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, DATAREADER_STATISTICS_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAREADER_STATISTICS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            dataReader.Enable();

            this._dataReaderStatisticsReader = (DataReader<DataReaderEntityStatistics>)dataReader;
        }

        /// <summary>
        /// Builds the reader for per-match statistics of data readers. Its samples use the same
        /// datareader_key matching as plain data reader statistics.
        /// </summary>
        private void InitializeDataReaderMatchedPublicationsStatistics()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = DataReaderEntityMatchedPublicationStatisticsSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<DataReaderEntityMatchedPublicationStatistics>(DATAREADER_MATCHED_PUBLICATIONS_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(DATAREADER_MATCHED_PUBLICATIONS_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAREADER_MATCHED_PUBLICATIONS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, DATAREADER_MATCHED_PUBLICATIONS_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAREADER_MATCHED_PUBLICATIONS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            dataReader.Enable();

            this._dataReaderMatchedPublicationsReader = (DataReader<DataReaderEntityMatchedPublicationStatistics>)dataReader;
        }

        /// <summary>
        /// Builds the data writer statistics reader, keyed by datawriter_key and matched against
        /// senders.
        /// </summary>
        private void InitializeDataWriterStatistics()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = DataWriterEntityStatisticsSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<DataWriterEntityStatistics>(DATAWRITER_STATISTICS_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(DATAWRITER_STATISTICS_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAWRITER_STATISTICS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, DATAWRITER_STATISTICS_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAWRITER_STATISTICS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            dataReader.Enable();

            this._dataWriterStatisticsReader = (DataReader<DataWriterEntityStatistics>)dataReader;
        }

        /// <summary>
        /// Builds the reader for per-match statistics of data writers, matched on datawriter_key
        /// like the plain writer statistics.
        /// </summary>
        private void InitializeDataWriterMatchedSubscriptionsStatistics()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = DataWriterEntityMatchedSubscriptionStatisticsSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<DataWriterEntityMatchedSubscriptionStatistics>(DATAWRITER_MATCHED_SUBSCRIPTIONS_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(DATAWRITER_MATCHED_SUBSCRIPTIONS_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAWRITER_MATCHED_SUBSCRIPTIONS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, DATAWRITER_MATCHED_SUBSCRIPTIONS_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAWRITER_MATCHED_SUBSCRIPTIONS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            dataReader.Enable();

            this._dataWriterMatchedSubscriptionsReader = (DataReader<DataWriterEntityMatchedSubscriptionStatistics>)dataReader;
        }

        /// <summary>
        /// Builds the last reader. Once it is stored, InitializeWaitSet can read all thirteen
        /// status conditions without meeting a null field.
        /// </summary>
        private void InitializeDataWriterMatchedSubscriptionsLocatorsStatistics()
        {
            ITopicDescription topic;
            int domainId = _parameters.BusDomainId == _parameters.MonitoringDomainId ? _parameters.BusDomainId : _parameters.MonitoringDomainId;
            var typeName = DataWriterEntityMatchedSubscriptionWithLocatorStatisticsSupport.Instance.DynamicType.Name;

            if (!this._participant.IsTypeRegistered(typeName))
            {
                var topicQos = QosProvider.Default.GetTopicQos(MONITORING_QOS_FULL_PROFILE);
                topic = this._participant.CreateTopic<DataWriterEntityMatchedSubscriptionWithLocatorStatistics>(DATAWRITER_MATCHED_SUBSCRIPTIONS_LOCATORS_TOPIC_NAME, topicQos);
            }
            else
            {
                topic = this._participant.LookupTopicDescription(DATAWRITER_MATCHED_SUBSCRIPTIONS_LOCATORS_TOPIC_NAME);
            }

            if (topic == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAWRITER_MATCHED_SUBSCRIPTIONS_LOCATORS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_topic"));
            }

            var readerQos = QosProvider.Default.GetDataReaderQosWithTopicName(MONITORING_QOS_FULL_PROFILE, DATAWRITER_MATCHED_SUBSCRIPTIONS_LOCATORS_TOPIC_NAME);

            var dataReader = this._subscriber.CreateDataReader(topic, readerQos);

            if (dataReader == null)
            {
                var ddsContext = new DdsExceptionContext(_parameters.BusManagerName, domainId, this._participant, DATAWRITER_MATCHED_SUBSCRIPTIONS_LOCATORS_TOPIC_NAME);
                throw new BusNetworkException(ddsContext, ddsContext.GetSanitizedMessage("create_datareader"));
            }

            dataReader.Enable();

            this._dataWriterMatchedSubscriptionsLocatorsReader = (DataReader<DataWriterEntityMatchedSubscriptionWithLocatorStatistics>)dataReader;
        }

        /// <summary>
        /// This runs on the monitoring thread. It loops until the cancel condition fires or
        /// disposal is seen, and dispatches each triggered condition to its Treat method.
        /// </summary>
        private void DoThreadActivity(object obj)
        {
            // Each pass handles one Wait result. An exception from a Treat method ends only the
            // current pass, and the loop resumes with a fresh Wait.
            while (true)
            {
                try
                {
                    // This check matters only between passes. The flag is set at the end of
                    // Dispose, after the cancel branch has normally returned already.
                    if (this._disposed)
                    {
                        break;
                    }

                    // This blocks with no timeout until at least one attached condition triggers.
                    // It returns every active condition, and each one is dispatched by reference
                    // comparison below.
                    foreach (var condition in this._waitSet.Wait())
                    {
                        // Conditions listed after the cancel condition in the same Wait result are
                        // never handled, because the return below leaves the method at once.
                        if (condition == this._cancelCondition)
                        {
                            // Only a raised trigger ends the thread, and Dispose is the only code
                            // in this class that raises it.
                            if (this._cancelCondition.TriggerValue)
                            {
                                // The trigger is reset before returning so the guard condition is
                                // left idle. The return ends the thread for good, unlike the
                                // disposed check at the top of the loop, which only stops it on
                                // the next pass.
                                this._cancelCondition.TriggerValue = false;
                                return;
                            }
                        }
                        else if (condition == this._participantDescriptionCondition)
                        {
                            // Every reader branch applies the same two checks before draining:
                            // condition triggered, and DataAvailable set in StatusChanges. If
                            // either is false the branch does nothing and the loop waits again.
                            if (this._participantDescriptionCondition.TriggerValue)
                            {
                                // Reading StatusChanges confirms it is really DataAvailable that
                                // is set before the reader is drained.
                                var status = this._participantDescriptionReader.StatusChanges;

                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    // Take inside the Treat method resets the reader's
                                    // DataAvailable status. That reset is what lets the next Wait
                                    // block instead of returning this condition again at once.
                                    this.TreatParticipantDescription();
                                }
                            }
                        }
                        else if (condition == this._topicDescriptionCondition)
                        {
                            if (this._topicDescriptionCondition.TriggerValue)
                            {
                                var status = this._topicDescriptionReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    // Each branch calls only its own Treat method. All Treat
                                    // methods run here, on the worker thread, one after another.
                                    this.TreatTopicDescription();
                                }
                            }
                        }
                        else if (condition == this._publisherDescriptionCondition)
                        {
                            if (this._publisherDescriptionCondition.TriggerValue)
                            {
                                var status = this._publisherDescriptionReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatPublisherDescription();
                                }
                            }
                        }
                        else if (condition == this._subscriberDescriptionCondition)
                        {
                            if (this._subscriberDescriptionCondition.TriggerValue)
                            {
                                var status = this._subscriberDescriptionReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatSubscriberDescription();
                                }
                            }
                        }
                        else if (condition == this._dataReaderDescriptionCondition)
                        {
                            if (this._dataReaderDescriptionCondition.TriggerValue)
                            {
                                var status = this._dataReaderDescriptionReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatDataReaderDescription();
                                }
                            }
                        }
                        else if (condition == this._dataWriterDescriptionCondition)
                        {
                            if (this._dataWriterDescriptionCondition.TriggerValue)
                            {
                                var status = this._dataWriterDescriptionReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatDataWriterDescription();
                                }
                            }
                        }
                        else if (condition == this._participantStatisticsCondition)
                        {
                            if (this._participantStatisticsCondition.TriggerValue)
                            {
                                var status = this._participantStatisticsReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    // The statistics branches follow the same pattern. Which
                                    // endpoints receive a sample is decided inside each Treat
                                    // method, not here.
                                    this.TreatParticipantStatistics();
                                }
                            }
                        }
                        else if (condition == this._topicStatisticsCondition)
                        {
                            if (this._topicStatisticsCondition.TriggerValue)
                            {
                                var status = this._topicStatisticsReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatTopicStatistics();
                                }
                            }
                        }
                        else if (condition == this._dataReaderStatisticsCondition)
                        {
                            if (this._dataReaderStatisticsCondition.TriggerValue)
                            {
                                var status = this._dataReaderStatisticsReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatDataReaderStatistics();
                                }
                            }
                        }
                        else if (condition == this._dataReaderMatchedPublicationsCondition)
                        {
                            if (this._dataReaderMatchedPublicationsCondition.TriggerValue)
                            {
                                var status = this._dataReaderMatchedPublicationsReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatDataReaderMatchedPublications();
                                }
                            }
                        }
                        else if (condition == this._dataWriterStatisticsCondition)
                        {
                            if (this._dataWriterStatisticsCondition.TriggerValue)
                            {
                                var status = this._dataWriterStatisticsReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatDataWriterStatistics();
                                }
                            }
                        }
                        else if (condition == this._dataWriterMatchedSubscriptionsCondition)
                        {
                            if (this._dataWriterMatchedSubscriptionsCondition.TriggerValue)
                            {
                                var status = this._dataWriterMatchedSubscriptionsReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    this.TreatDataWriterMatchedSubscriptions();
                                }
                            }
                        }
                        else if (condition == this._dataWriterMatchedSubscriptionsLocatorsCondition)
                        {
                            if (this._dataWriterMatchedSubscriptionsLocatorsCondition.TriggerValue)
                            {
                                var status = this._dataWriterMatchedSubscriptionsLocatorsReader.StatusChanges;
                                if ((status & StatusMask.DataAvailable) != 0)
                                {
                                    // This is the last branch. A returned condition matching none
                                    // of the fields falls through the chain and is ignored.
                                    this.TreatDataWriterMatchedSubscriptionsLocators();
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // The null-conditional operators keep logging from throwing inside the handler
                    // itself.
                    _manager?.loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn(ex, "Monitoring sample was not handled correctly. See inner Exception.");
                    // The error is also raised as an event carrying the exception. Because the
                    // loop repeats, a failure that recurs produces one warning and one event per
                    // pass.
                    OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs("Monitoring sample was not handled correctly. See inner Exception.", ex));
                }
            }
        }

        /// <summary>
        /// Takes all pending participant descriptions and keeps only those whose entity_key names
        /// the manager's own bus participant, storing them on the manager's MonitoringInfo. Nothing
        /// is cached here. Invalid samples, such as instance state changes, are skipped without
        /// clearing the stored value.
        /// </summary>
        private void TreatParticipantDescription()
        {
            // Take removes the samples from the reader, so each sample is handled once. The using
            // block returns the loan when processing ends, even on an exception.
            using (var samples = this._participantDescriptionReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    // If one batch holds several valid samples for the same participant, the last
                    // one taken is what remains on the manager.
                    if (sample.Info.ValidData)
                    {
                        // The loaned sample itself is never stored. A new
                        // DomainParticipantDescription constructed from it is what the manager
                        // receives.
                        var data = new DomainParticipantDescription(sample.Data);

                        // Only the description of this application's own bus participant is kept,
                        // and samples for other participants are ignored. Both sides are sanitized
                        // handle strings, so they compare as text.
                        var parHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(data.entity_key));
                        if (parHandle == _participantHandle)
                        {
                            // Each matching sample overwrites the previous description held by the
                            // manager.
                            _manager.MonitoringInfo.DomainParticipantDescription = data;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Valid samples are cached and assigned to every sender and receiver whose topic name and
        /// topic handle both match. Invalid samples remove the cache entry for their key.
        /// </summary>
        private void TreatTopicDescription()
        {
            // Take drains the reader. Disposing the loaned collection afterwards is required to
            // give the samples back to the middleware.
            using (var samples = this._topicDescriptionReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var desc = new TopicDescription(sample.Data);

                        // Worked case: a sample for topic name T with key K is cached under K. A
                        // data receiver on T whose topic handle sanitizes to K gets the
                        // description, while another receiver on T with handle J does not.
                        var tkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(desc.entity_key));

                        // The cache is filled before the matching loops. RegisterPublisher and
                        // RegisterSubscriber can then attach the description to senders and
                        // receivers created after this sample arrived.
                        this._topicDescriptions.AddOrUpdate(tkeyHandle, desc, (s, t) => desc);

                        // Receivers are narrowed first by topic name, and then by topic handle,
                        // because several topics can share a name across participants. Only the
                        // entry whose handle matches gets the description.
                        foreach (var sub in _manager.DataSubscriberList.Where(s => s.TopicName == desc.topic_name).Cast<AbstractSubscriber>())
                        {
                            // Receivers whose topic is not yet created are skipped, since they
                            // have no handle to compare.
                            if (sub.DdsTopicUntyped != null)
                            {
                                // The handle string is recomputed for each endpoint on every
                                // sample. Nothing about endpoints is kept between calls.
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
                                if (tkeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.TopicDescription = desc;
                                }
                            }
                        }

                        // Remote command receivers get the same two-step match as data receivers.
                        foreach (var sub in _manager.RemoteCommandSubscriberList.Where(s => s.TopicName == desc.topic_name).Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsTopicUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
                                if (tkeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.TopicDescription = desc;
                                }
                            }

                        }
                        // Senders on the topic are matched the same way. A sender and a receiver
                        // on one topic handle therefore both end up holding this same desc.
                        foreach (var sub in _manager.DataPublisherList.Where(s => s.TopicName == desc.topic_name).Cast<AbstractPublisher>())
                        {
                            if (sub.DdsTopicUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
                                if (tkeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.TopicDescription = desc;
                                }
                            }
                        }

                        // Remote command senders complete the four lists. An endpoint absent from
                        // all four lists gets this description only through a later
                        // RegisterPublisher or RegisterSubscriber call.
                        foreach (var sub in _manager.RemoteCommandPublisherList.Where(s => s.TopicName == desc.topic_name).Cast<AbstractPublisher>())
                        {
                            if (sub.DdsTopicUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
                                if (tkeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.TopicDescription = desc;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An invalid sample carries no data, only an instance handle, so the key
                        // is read back from the reader to find the entity to drop. This is how
                        // descriptions of deleted entities leave the cache. Attached
                        // MonitoringInfo values are not cleared here.
                        var data = new TopicDescription();
                        var handle = sample.Info.InstanceHandle;
                        // GetKeyValue fills the key fields of the empty description. From here on,
                        // only entity_key is read.
                        this._topicDescriptionReader.GetKeyValue(data, ref handle);

                        var tkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(data.entity_key));
                        // TryRemove ignores a key that was never cached or was already removed, so
                        // repeated invalid samples for one instance do no harm.
                        this._topicDescriptions.TryRemove(tkeyHandle, out _);
                    }
                }
            }
        }

        /// <summary>
        /// Caches each valid publisher description and assigns it to senders whose DdsPublisher
        /// handle matches. Invalid samples evict the cached entry. Receivers are not scanned.
        /// </summary>
        private void TreatPublisherDescription()
        {
            using (var samples = this._publisherDescriptionReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var desc = new PublisherDescription(sample.Data);

                        // Unlike topic matching, no name filter narrows the lists first. Every
                        // sender is compared by handle alone.
                        var pkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(desc.entity_key));

                        // The cache is written before the loops, so a concurrent RegisterPublisher
                        // can already find this description.
                        this._publisherDescriptions.AddOrUpdate(pkeyHandle, desc, (s, p) => desc);

                        // ToList takes a snapshot so that senders added or removed on other
                        // threads do not disturb this loop.
                        foreach (var pub in _manager.DataPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            // A sender without a DDS publisher yet has no handle and cannot match.
                            if (pub.DdsPublisher != null)
                            {
                                // If several senders report the same publisher handle, every one
                                // of them receives this description.
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsPublisher.InstanceHandle));
                                if (pkeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.PublisherDescription = desc;
                                }
                            }
                        }

                        // Remote command senders are scanned after data senders with the identical
                        // check.
                        foreach (var pub in _manager.RemoteCommandPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsPublisher != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsPublisher.InstanceHandle));
                                if (pkeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.PublisherDescription = desc;
                                }
                            }
                        }
                    }
                    else
                    {
                        var data = new PublisherDescription();
                        var handle = sample.Info.InstanceHandle;
                        // Key recovery mirrors TreatTopicDescription. Only the cache entry is
                        // affected here.
                        this._publisherDescriptionReader.GetKeyValue(data, ref handle);

                        var pkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(data.entity_key));
                        this._publisherDescriptions.TryRemove(pkeyHandle, out _);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns each valid subscriber description to receivers with a matching DdsSubscriber
        /// handle and then caches it. Invalid samples evict the cache entry only.
        /// </summary>
        private void TreatSubscriberDescription()
        {
            using (var samples = this._subscriberDescriptionReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var desc = new SubscriberDescription(sample.Data);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(desc.entity_key));

                        // A snapshot of the list is iterated, so changes made concurrently by the
                        // manager do not break the loop.
                        foreach (var sub in _manager.DataSubscriberList.ToList().Cast<AbstractSubscriber>())
                        {
                            // Receivers whose DDS subscriber is not yet created are skipped. They
                            // depend on RegisterSubscriber or on a later sample to receive the
                            // description.
                            if (sub.DdsSubscriber != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsSubscriber.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.SubscriberDescription = desc;
                                }
                            }
                        }

                        foreach (var sub in _manager.RemoteCommandSubscriberList.ToList().Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsSubscriber != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsSubscriber.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.SubscriberDescription = desc;
                                }
                            }
                        }

                        // Here the cache is updated only after the matching loops. A receiver
                        // registered on another thread while those loops run can miss this
                        // description until the next sample.
                        this._subscriberDescriptions.AddOrUpdate(skeyHandle, desc, (s, p) => desc);
                    }
                    else
                    {
                        var data = new SubscriberDescription();
                        var handle = sample.Info.InstanceHandle;
                        this._subscriberDescriptionReader.GetKeyValue(data, ref handle);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(data.entity_key));
                        // After eviction, a receiver registered later finds no subscriber
                        // description until a new valid sample for that key arrives.
                        this._subscriberDescriptions.TryRemove(skeyHandle, out _);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same flow as subscriber descriptions, but keyed by each receiver's data
        /// reader handle: matching receivers are updated first, and the cache afterwards.
        /// </summary>
        private void TreatDataReaderDescription()
        {
            using (var samples = this._dataReaderDescriptionReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var desc = new DataReaderDescription(sample.Data);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(desc.entity_key));

                        // Both data receivers and remote command receivers are compared. A
                        // receiver whose data reader is still null is passed over.
                        foreach (var sub in _manager.DataSubscriberList.ToList().Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsDataReaderUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsDataReaderUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.DataReaderDescription = desc;
                                }
                            }
                        }

                        foreach (var sub in _manager.RemoteCommandSubscriberList.ToList().Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsDataReaderUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsDataReaderUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.DataReaderDescription = desc;
                                }
                            }
                        }

                        // As with subscriber descriptions, the cache is written after the matching
                        // loops. Registration can briefly see the previous value or no entry at
                        // all.
                        this._dataReaderDescriptions.AddOrUpdate(skeyHandle, desc, (s, p) => desc);
                    }
                    else
                    {
                        var data = new DataReaderDescription();
                        var handle = sample.Info.InstanceHandle;
                        this._dataReaderDescriptionReader.GetKeyValue(data, ref handle);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(data.entity_key));
                        // Once the entry is removed, RegisterSubscriber leaves
                        // DataReaderDescription unset for new receivers with this reader handle.
                        this._dataReaderDescriptions.TryRemove(skeyHandle, out _);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the reader case for senders. Descriptions are matched on DdsDataWriterUntyped
        /// handles across data and remote command senders, then cached, and invalid samples evict.
        /// </summary>
        private void TreatDataWriterDescription()
        {
            using (var samples = this._dataWriterDescriptionReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var desc = new DataWriterDescription(sample.Data);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(desc.entity_key));

                        // Only the data writer handle is compared. The sender's publisher handle
                        // plays no part in this match.
                        foreach (var pub in _manager.DataPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsDataWriterUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.DataWriterDescription = desc;
                                }
                            }
                        }

                        foreach (var pub in _manager.RemoteCommandPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsDataWriterUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.DataWriterDescription = desc;
                                }
                            }
                        }

                        // The cache is written after the matching loops, so registration can
                        // briefly see the previous value or no entry at all.
                        this._dataWriterDescriptions.AddOrUpdate(skeyHandle, desc, (s, p) => desc);
                    }
                    else
                    {
                        var data = new DataWriterDescription();
                        var handle = sample.Info.InstanceHandle;
                        this._dataWriterDescriptionReader.GetKeyValue(data, ref handle);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(data.entity_key));
                        // Senders that already hold this description keep it, and only new
                        // registrations are affected by the removal.
                        this._dataWriterDescriptions.TryRemove(skeyHandle, out _);
                    }
                }
            }
        }

        /// <summary>
        /// Participant statistics are not cached. Each valid sample for this participant replaces
        /// the previous value in the manager.
        /// </summary>
        private void TreatParticipantStatistics()
        {
            // Statistics samples arrive repeatedly, so one batch can hold several. With a matching
            // participant_key, the last valid one in the batch is what remains on the manager.
            using (var samples = this._participantStatisticsReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var stats = new DomainParticipantEntityStatistics(sample.Data);

                        // This handle string is compared with the sanitized form of the
                        // participant handle stored in _participantHandle.
                        var parHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(stats.participant_key));
                        if (parHandle == _participantHandle)
                        {
                            // No cache stands behind this value. It is simply replaced by each
                            // matching sample.
                            _manager.MonitoringInfo.DomainParticipantStatistics = stats;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Topic statistics are attached to matching senders and receivers only. Invalid samples
        /// are ignored, since there is no cache entry to remove.
        /// </summary>
        private void TreatTopicStatistics()
        {
            // Attaches topic statistics to every endpoint, in all four lists, whose topic name and
            // topic handle match the sample.
            using (var samples = this._topicStatisticsReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var stats = new TopicEntityStatistics(sample.Data);

                        // The key is topic_key. As with topic descriptions, endpoints are first
                        // filtered by topic_name, so an endpoint on another topic name is never
                        // compared by handle.
                        var tkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(stats.topic_key));

                        // The same two-step match as for topic descriptions: first by topic name,
                        // then by the sanitized topic handle.
                        foreach (var sub in _manager.DataSubscriberList.Where(s => s.TopicName == stats.topic_name).Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsTopicUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
                                if (tkeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.TopicStatistics = stats;
                                }
                            }
                        }

                        foreach (var sub in _manager.RemoteCommandSubscriberList.Where(s => s.TopicName == stats.topic_name).Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsTopicUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
                                if (tkeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.TopicStatistics = stats;
                                }
                            }
                        }

                        foreach (var sub in _manager.DataPublisherList.Where(s => s.TopicName == stats.topic_name).Cast<AbstractPublisher>())
                        {
                            if (sub.DdsTopicUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
                                if (tkeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.TopicStatistics = stats;
                                }
                            }
                        }

                        foreach (var sub in _manager.RemoteCommandPublisherList.Where(s => s.TopicName == stats.topic_name).Cast<AbstractPublisher>())
                        {
                            if (sub.DdsTopicUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.topicInstanceHandle));
                                if (tkeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.TopicStatistics = stats;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes reader statistics and attaches each one to receivers whose data reader handle
        /// matches datareader_key. Invalid samples are passed over, so no value is ever cleared
        /// here.
        /// </summary>
        private void TreatDataReaderStatistics()
        {
            using (var samples = this._dataReaderStatisticsReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var stats = new DataReaderEntityStatistics(sample.Data);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(stats.datareader_key));

                        // Statistics are not cached, only attached to current receivers. A
                        // receiver registered later gets its first statistics from the next
                        // periodic sample.
                        foreach (var sub in _manager.DataSubscriberList.ToList().Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsDataReaderUntyped != null)
                            {
                                // Worked case: a sample with key R reaches a data receiver and a
                                // remote command receiver only if the handle of each one's data
                                // reader also sanitizes to R.
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsDataReaderUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.DataReaderStatistics = stats;
                                }
                            }
                        }

                        foreach (var sub in _manager.RemoteCommandSubscriberList.ToList().Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsDataReaderUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsDataReaderUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.DataReaderStatistics = stats;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same match as reader statistics but writes
        /// DataReaderMatchedPublicationStatistics. If one reader has several matched writers, each
        /// sample overwrites the previous one, so only the last one taken remains on the receiver.
        /// </summary>
        private void TreatDataReaderMatchedPublications()
        {
            using (var samples = this._dataReaderMatchedPublicationsReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var stats = new DataReaderEntityMatchedPublicationStatistics(sample.Data);

                        // The matched writer's identity is not part of the comparison; only
                        // datareader_key decides which receivers get the sample.
                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(stats.datareader_key));

                        foreach (var sub in _manager.DataSubscriberList.ToList().Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsDataReaderUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsDataReaderUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.DataReaderMatchedPublicationStatistics = stats;
                                }
                            }
                        }

                        foreach (var sub in _manager.RemoteCommandSubscriberList.ToList().Cast<AbstractSubscriber>())
                        {
                            if (sub.DdsDataReaderUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(sub.DdsDataReaderUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    sub.MonitoringInfo.DataReaderMatchedPublicationStatistics = stats;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes writer statistics and attaches each one to senders, in both sender lists, whose
        /// data writer handle matches datawriter_key.
        /// </summary>
        private void TreatDataWriterStatistics()
        {
            using (var samples = this._dataWriterStatisticsReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var stats = new DataWriterEntityStatistics(sample.Data);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(stats.datawriter_key));

                        // Writer statistics are not cached, only attached to current senders. A
                        // later sender waits for the next sample.
                        foreach (var pub in _manager.DataPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsDataWriterUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.DataWriterStatistics = stats;
                                }
                            }
                        }

                        foreach (var pub in _manager.RemoteCommandPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsDataWriterUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.DataWriterStatistics = stats;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes DataWriterMatchedSubscriptionStatistics. With several matched readers per writer,
        /// each sample overwrites the previous one, and the last one taken in the batch is what the
        /// sender keeps.
        /// </summary>
        private void TreatDataWriterMatchedSubscriptions()
        {
            using (var samples = this._dataWriterMatchedSubscriptionsReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var stats = new DataWriterEntityMatchedSubscriptionStatistics(sample.Data);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(stats.datawriter_key));

                        foreach (var pub in _manager.DataPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsDataWriterUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.DataWriterMatchedSubscriptionStatistics = stats;
                                }
                            }
                        }

                        foreach (var pub in _manager.RemoteCommandPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsDataWriterUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.DataWriterMatchedSubscriptionStatistics = stats;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same flow as matched subscriptions, writing
        /// DataWriterMatchedSubscriptionWithLocatorStatistics, and each matching sample likewise
        /// replaces the one before it.
        /// </summary>
        private void TreatDataWriterMatchedSubscriptionsLocators()
        {
            using (var samples = this._dataWriterMatchedSubscriptionsLocatorsReader.Select().Take())
            {
                foreach (var sample in samples)
                {
                    if (sample.Info.ValidData)
                    {
                        var stats = new DataWriterEntityMatchedSubscriptionWithLocatorStatistics(sample.Data);

                        var skeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(stats.datawriter_key));

                        foreach (var pub in _manager.DataPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsDataWriterUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.DataWriterMatchedSubscriptionWithLocatorStatistics = stats;
                                }
                            }
                        }

                        foreach (var pub in _manager.RemoteCommandPublisherList.ToList().Cast<AbstractPublisher>())
                        {
                            if (pub.DdsDataWriterUntyped != null)
                            {
                                var hkeyHandle = HandleRepresentationTools.SanitizeHandleString(HandleRepresentationTools.GetHandleString(pub.DdsDataWriterUntyped.InstanceHandle));
                                if (skeyHandle == hkeyHandle)
                                {
                                    pub.MonitoringInfo.DataWriterMatchedSubscriptionWithLocatorStatistics = stats;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tears down in three stages. It stops the worker through the cancel guard condition,
        /// detaches and disposes the wait set objects if the worker has ended, then releases every
        /// reader, the subscriber and the participant. After one completed call, later calls return
        /// at once.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            // Raising the guard condition wakes the worker out of its wait. The worker then resets
            // the trigger and returns, which is how the monitoring thread ends.
            this._cancelCondition.TriggerValue = true;

            // The worker gets half a second to see the cancel condition and leave its loop. Only
            // if it has left are the conditions detached and the wait set and guard condition
            // disposed, so a wait still in progress never runs on a disposed wait set. If the join
            // times out, a warning is logged and those objects stay alive.
            if (this._thread.Join(500) == true)
            {
                #region DetachConditions
                // All fourteen attached conditions are detached before the wait set itself is
                // disposed.
                this._waitSet.DetachCondition(this._cancelCondition);
                this._waitSet.DetachCondition(this._participantDescriptionCondition);
                this._waitSet.DetachCondition(this._participantStatisticsCondition);
                this._waitSet.DetachCondition(this._topicDescriptionCondition);
                this._waitSet.DetachCondition(this._topicStatisticsCondition);
                this._waitSet.DetachCondition(this._publisherDescriptionCondition);
                this._waitSet.DetachCondition(this._subscriberDescriptionCondition);
                this._waitSet.DetachCondition(this._dataReaderDescriptionCondition);
                this._waitSet.DetachCondition(this._dataReaderStatisticsCondition);
                this._waitSet.DetachCondition(this._dataReaderMatchedPublicationsCondition);
                this._waitSet.DetachCondition(this._dataWriterDescriptionCondition);
                this._waitSet.DetachCondition(this._dataWriterStatisticsCondition);
                this._waitSet.DetachCondition(this._dataWriterMatchedSubscriptionsCondition);
                this._waitSet.DetachCondition(this._dataWriterMatchedSubscriptionsLocatorsCondition);
                #endregion

                // The guard condition and the wait set are disposed only after every condition has
                // been detached from the set.
                this._cancelCondition.Dispose();
                this._waitSet.Dispose();
                // A null field records that the wait set was released. After a timed-out join it
                // stays non-null.
                this._waitSet = null;
            }
            else
            {
                // On timeout only a warning is written. Release of the readers, subscriber and
                // participant continues regardless.
                _manager.loggingManager.DefaultLoggingApplicationHandler.Warn("{0} thread is taking too long to finish.", nameof(MonitoringHandler));
            }

            // The readers are released in reverse creation order, then the subscriber, then the
            // participant. This runs even when the join timed out.
            if (this._dataWriterMatchedSubscriptionsLocatorsReader != null)
            {
                // Each reader disposes its contained entities, then itself, and then its field is
                // cleared. A repeated pass skips it through the null check.
                this._dataWriterMatchedSubscriptionsLocatorsReader.DisposeContainedEntities();
                this._dataWriterMatchedSubscriptionsLocatorsReader.Dispose();
                this._dataWriterMatchedSubscriptionsLocatorsReader = null;
            }

            if (this._dataWriterMatchedSubscriptionsReader != null)
            {
                this._dataWriterMatchedSubscriptionsReader.DisposeContainedEntities();
                this._dataWriterMatchedSubscriptionsReader.Dispose();
                this._dataWriterMatchedSubscriptionsReader = null;
            }

            if (this._dataWriterStatisticsReader != null)
            {
                this._dataWriterStatisticsReader.DisposeContainedEntities();
                this._dataWriterStatisticsReader.Dispose();
                this._dataWriterStatisticsReader = null;
            }

            if (this._dataReaderMatchedPublicationsReader != null)
            {
                this._dataReaderMatchedPublicationsReader.DisposeContainedEntities();
                this._dataReaderMatchedPublicationsReader.Dispose();
                this._dataReaderMatchedPublicationsReader = null;
            }

            if (this._dataReaderStatisticsReader != null)
            {
                this._dataReaderStatisticsReader.DisposeContainedEntities();
                this._dataReaderStatisticsReader.Dispose();
                this._dataReaderStatisticsReader = null;
            }

            if (this._topicStatisticsReader != null)
            {
                this._topicStatisticsReader.DisposeContainedEntities();
                this._topicStatisticsReader.Dispose();
                this._topicStatisticsReader = null;
            }

            // Statistics readers are released first, newest to oldest, followed by the description
            // readers.
            if (this._participantStatisticsReader != null)
            {
                this._participantStatisticsReader.DisposeContainedEntities();
                this._participantStatisticsReader.Dispose();
                this._participantStatisticsReader = null;
            }

            if (this._dataWriterDescriptionReader != null)
            {
                this._dataWriterDescriptionReader.DisposeContainedEntities();
                this._dataWriterDescriptionReader.Dispose();
                this._dataWriterDescriptionReader = null;
            }

            if (this._dataReaderDescriptionReader != null)
            {
                this._dataReaderDescriptionReader.DisposeContainedEntities();
                this._dataReaderDescriptionReader.Dispose();
                this._dataReaderDescriptionReader = null;
            }

            if (this._subscriberDescriptionReader != null)
            {
                this._subscriberDescriptionReader.DisposeContainedEntities();
                this._subscriberDescriptionReader.Dispose();
                this._subscriberDescriptionReader = null;
            }

            if (this._publisherDescriptionReader != null)
            {
                this._publisherDescriptionReader.DisposeContainedEntities();
                this._publisherDescriptionReader.Dispose();
                this._publisherDescriptionReader = null;
            }

            if (this._topicDescriptionReader != null)
            {
                this._topicDescriptionReader.DisposeContainedEntities();
                this._topicDescriptionReader.Dispose();
                this._topicDescriptionReader = null;
            }

            if (this._participantDescriptionReader != null)
            {
                this._participantDescriptionReader.DisposeContainedEntities();
                this._participantDescriptionReader.Dispose();
                this._participantDescriptionReader = null;
            }

            // The subscriber is released only after all thirteen readers created on it.
            if (this._subscriber != null)
            {
                this._subscriber.DisposeContainedEntities();
                this._subscriber.Dispose();
                this._subscriber = null;
            }

            // The participant goes last. Its DisposeContainedEntities call also covers the topics
            // created or looked up in the initializers, which no field here holds.
            if (this._participant != null)
            {
                this._participant.DisposeContainedEntities();
                this._participant.Dispose();
                this._participant = null;
            }

            // The flag is set only at the end, so a second Dispose during teardown would run the
            // steps again.
            _disposed = true;
        }
    }
}
