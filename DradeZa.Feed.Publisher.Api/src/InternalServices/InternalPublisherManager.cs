/*
 * Builds and owns the publisher-side transport channels of one participant and routes traffic
 * between them, hub managers and generic listeners. Initialize joins the factory's channel configs
 * with internal heartbeat and marker topics. For each config it creates a connector through a
 * generic method closed by reflection over the config's transport type, then wraps it and wires
 * its events. Wrappers are stored by topic name, while receive and remove delegates and
 * notification subjects are stored by topic group name and fed from the wrappers' events. Most
 * public members require Initialize to have completed first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Services.Internal.Monitoring;
using DradeZa.Feed.Services.Internal.SampleInfoReader;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using DradeZa.Calvilia.Distributed.Monitoring.Interface;

namespace DradeZa.Feed.Publisher.Api.InternalServices
{
    /// <summary>
    /// Keeps one wrapper per topic and fans out each wrapper's updates and deletes to listeners
    /// registered for the wrapper's topic group.
    /// </summary>
    internal class InternalPublisherManager : IPublisherTransportChannelManager
    {
        #region private fields

        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly ILoggingTraceHandler _loggingTraceHandler;
        /// <summary>
        /// Keyed by TopicName, so a second config with the same topic name is rejected and its
        /// wrapper is disposed in GenericWrapTransportChannel.
        /// </summary>
        private readonly ConcurrentDictionary<string, IInternalParticipantWrapper> _internalParticipantWrappers = new ConcurrentDictionary<string, IInternalParticipantWrapper>();
        private readonly IInternalPublisherWrapperFactory _internalPublisherWrapperFactory;
        private readonly IMonitoringEndpointTopicUsagePublisher _monitoringEndpointTopicUsagePublisher;
        private readonly IInjectorServiceFactory _injectorServiceFactory;
        private readonly IMessageLoggingHandler _messageLoggingHandler;
        /// <summary>
        /// Keyed by TopicGroupName, filled by RegisterGeneralReceiveDelegate and read by
        /// PublishCallbackDelegate. Each list is locked on itself whenever it is changed or copied.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<EventHandler<DataTransportReceivedEventArgs>>> _generalizedReceiveHandler = new ConcurrentDictionary<string, IList<EventHandler<DataTransportReceivedEventArgs>>>();
        /// <summary>
        /// Same layout as the receive map, but filled by RegisterGeneralRemoveDelegate and read by
        /// RemoveCallbackDelegate.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<EventHandler<DataTransportReceivedEventArgs>>> _generalizedRemoveHandler = new ConcurrentDictionary<string, IList<EventHandler<DataTransportReceivedEventArgs>>>();
        /// <summary>
        /// Created lazily per group by SubscribeGeneralNotification. Notifications for a group with
        /// no subject yet are dropped.
        /// </summary>
        private readonly ConcurrentDictionary<string, Subject<DataTransportReceivedEventArgs>> _generalizedNotificationHandler = new ConcurrentDictionary<string, Subject<DataTransportReceivedEventArgs>>();
        /// <summary>
        /// Set in Initialize before any channel is wrapped, because the wrapping step uses it to
        /// pick the injector service for each transport type.
        /// </summary>
        private ParticipantType _participantType;
        /// <summary>
        /// Guards only the dispose flags, so only one caller gets past the check and disposes the
        /// wrappers.
        /// </summary>
        private object _syncRoot = new object();
        private bool _isDisposing;
        private bool _isDisposed;

        #endregion   

        #region ctor
        public InternalPublisherManager(ILoggingApplicationHandler loggingApplicationHandler,
            ILoggingTraceHandler loggingTraceHandler,
            IInternalPublisherWrapperFactory publisherWrapperFactory,
            IMonitoringEndpointTopicUsagePublisher monitoringEndpointTopicUsagePublisher,
            IInjectorServiceFactory injectorServiceFactory,
            IMessageLoggingHandler messageLoggingHandler)
        {
            // Each check throws on a null dependency, so every field below is non-null once
            // construction succeeds.
            Ensure.That(loggingApplicationHandler, "loggingApplicationHandler").IsNotNull();
            Ensure.That(loggingTraceHandler, "loggingTraceHandler").IsNotNull();
            Ensure.That(publisherWrapperFactory, "publisherWrapperFactory").IsNotNull();
            Ensure.That(monitoringEndpointTopicUsagePublisher, "monitoringEndpointTopicUsagePublisher").IsNotNull();
            Ensure.That(injectorServiceFactory, "injectorServiceFactory").IsNotNull();
            Ensure.That(messageLoggingHandler, "messageLoggingHandler").IsNotNull();
            _injectorServiceFactory = injectorServiceFactory;
            _loggingApplicationHandler = loggingApplicationHandler;
            _loggingTraceHandler = loggingTraceHandler;
            _monitoringEndpointTopicUsagePublisher = monitoringEndpointTopicUsagePublisher;
            _internalPublisherWrapperFactory = publisherWrapperFactory;
            _messageLoggingHandler = messageLoggingHandler;
        }
        #endregion

        #region creation

        /// <summary>
        /// Looks up the private generic creator by its name string and closes it over
        /// ParticipantTransportType, which lets configs built at runtime reach a method constrained
        /// to class, IDataTransportType, new(). Renaming GenericCreateTransportChannelConnector
        /// breaks this lookup without a compile error.
        /// </summary>
        private IBusParticipant InternalCreateTransportChannelConnector(TransportChannelConfig transportChannelConfig)
        {
            var methodInfo = GetType().GetMethod("GenericCreateTransportChannelConnector", BindingFlags.NonPublic | BindingFlags.Instance);
            if (methodInfo == null)
            {
                throw new ArgumentException($"Missing generic create method {transportChannelConfig.ParticipantType.Name}");
            }

            var genericMethod = methodInfo.MakeGenericMethod(transportChannelConfig.ParticipantTransportType);
            // Invoke wraps anything thrown inside the generic method in a
            // TargetInvocationException.
            return (IBusParticipant)genericMethod.Invoke(this, new object[] { transportChannelConfig });
        }

        public IBusParticipant CreateTransportChannelConnector(TransportChannelConfig transportChannelConfig)
        {
            // Throws until Initialize has finished. Creation goes through the same path Initialize
            // uses, but the resulting connector is not wrapped or stored here.
            Ensure.That(Initialized, "Initialized").Is(true);
            return InternalCreateTransportChannelConnector(transportChannelConfig);
        }

        #endregion

        #region private methods
        /// <summary>
        /// Delegates the actual construction to the wrapper factory and only adds an info log for
        /// the topic.
        /// </summary>
        private IBusParticipant GenericCreateTransportChannelConnector<TTransport>(TransportChannelConfig configuration) where TTransport : class, IDataTransportType, new()
        {
            var transportChannel = _internalPublisherWrapperFactory.CreateTransportChannel<TTransport>(configuration);
            _loggingApplicationHandler.Info($"Init topic {configuration.TopicName}");
            return transportChannel;
        }

        /// <summary>
        /// Uses the same reflection pattern as connector creation, closing
        /// GenericWrapTransportChannel over the config's transport type.
        /// </summary>
        private void WrapTransportChannel(IBusParticipant busParticipant, TransportChannelConfig transportChannelConfig)
        {
            var methodInfo = GetType().GetMethod("GenericWrapTransportChannel", BindingFlags.NonPublic | BindingFlags.Instance);
            if (methodInfo == null)
            {
                throw new ArgumentException($"Missing generic subscribe method {transportChannelConfig.ParticipantTransportType.Name}");
            }

            var genericMethod = methodInfo.MakeGenericMethod(transportChannelConfig.ParticipantTransportType);
            genericMethod.Invoke(this, new object[] { busParticipant, transportChannelConfig });
        }

        /// <summary>
        /// Runs for each sample a hub manager publishes on the wrapper's topic. When an injector
        /// exists for the type, the injected result is published in place of the original sample.
        /// </summary>
        private void PublishOnDataMessageBus<T>(IDataPublisher<T> publisher, T data, IInjectorService injectorService)
            where T : class, IDataTransportType
        {
            var traceHandle = _loggingTraceHandler.Start($"{typeof(T).Name} -> \"PublishOnDataMessageBus<T>(IDataPublisher<T> publisher,T data)\"");

            var injectedData = injectorService == null ? data : injectorService.Inject(data);

            publisher.Publish(injectedData);
            _loggingTraceHandler.Stop(traceHandle);
        }

        /// <summary>
        /// The delete counterpart of PublishOnDataMessageBus: the sample is injected the same way,
        /// then passed to the publisher's Delete.
        /// </summary>
        private void DeleteOnDataMessagebus<T>(IDataPublisher<T> publisher, T data, IInjectorService injectorService) where T : class, IDataTransportType
        {
            var traceHandle = _loggingTraceHandler.Start($"{typeof(T).Name} -> \"DeleteOnDataMessageBus<T>(IDataPublisher<T> publisher,T data)\"");

            var injectedData = injectorService == null ? data : injectorService.Inject(data);

            publisher.Delete(injectedData);

            _loggingTraceHandler.Stop(traceHandle);
        }

        /// <summary>
        /// The timestamp is taken when the message is built, which is when the wrapper raises its
        /// sample event. InstanceCount is the value read at that moment.
        /// </summary>
        private IMonitoringEndpointTopicReceptionMessage CreateReceptionMessage(IDataTransportType message,
            ISampleInfoReader sampleInfoReader,
            string topicName,
            bool isDelete,
            int instanceCount)
        {
            return new MonitoringEndpointReceptionMessage
            {
                TopicName = topicName,
                InstanceCount = instanceCount,
                TimeStamp = DateTime.UtcNow,
                Message = message,
                IsDelete = isDelete,
                SampleInfoReader = sampleInfoReader
            };
        }

        /// <summary>
        /// Describes a sample going out from a hub manager. IsDelete separates removals from
        /// publishes for the monitoring publisher.
        /// </summary>
        private IMonitoringEndpointTopicPublishMessage CreatePublishMessage(IDataTransportType message,
            string topicName,
            bool isDelete)
        {
            return new MonitoringEndpointPublishMessage
            {
                TopicName = topicName,
                Message = message,
                IsDelete = isDelete,
                TimeStamp = DateTime.UtcNow
            };
        }

        /// <summary>
        /// Wraps one channel and wires all of its flows. Wrapper events go to the generalized
        /// listeners and to monitoring. For state topics, publish and remove callbacks feed the
        /// notification subjects. A stored action later attaches hub managers to the bus.
        /// </summary>
        private void GenericWrapTransportChannel<T>(IBusParticipant busParticipant, TransportChannelConfig transportChannelConfig) where T : class, IDataTransportType, new()
        {
            var publisherWrapper = (IInternalPublisherWrapper<T>)_internalPublisherWrapperFactory.CreateTransportChannelWrapper<T>(busParticipant, transportChannelConfig);

            // The wrapper subscribes before the duplicate check, so a rejected duplicate has
            // already subscribed when it is disposed below.
            publisherWrapper.Subscribe();

            var injector = _injectorServiceFactory.GetInjectorService(typeof(T), _participantType);

            // When the topic name is already present, the method returns before wiring any event
            // or hub-manager action, so the duplicate config has no effect beyond the error log.
            if (!_internalParticipantWrappers.TryAdd(transportChannelConfig.TopicName, publisherWrapper))
            {
                _loggingApplicationHandler.Error($"TransportChannelWrapper for topic {publisherWrapper.TopicName} could not be added.");
                publisherWrapper.Dispose();
                return;
            }

            // The group name comes from the captured config. Dispatch happens on every wrapper
            // event, even when nobody is registered for the group.
            publisherWrapper.TsfSampleUpdated += (sender, args) => { PublishCallbackDelegate(transportChannelConfig.TopicGroupName, args); };
            publisherWrapper.TsfSampleDeleted += (sender, args) => { RemoveCallbackDelegate(transportChannelConfig.TopicGroupName, args); };

            // Checked once at wrap time, so a monitoring publisher that becomes initialized later
            // is not picked up for this topic.
            if (TopicShouldBeMonitored(transportChannelConfig))
            {
                _monitoringEndpointTopicUsagePublisher.RegisterTopic<T>(transportChannelConfig.TopicName);

                publisherWrapper.SampleUpdated += (sender, args) =>
                {
                    _monitoringEndpointTopicUsagePublisher.QueueReceptionInformation(CreateReceptionMessage(args.DataSample,
                        new SampleInfoReader<T>(args),
                        transportChannelConfig.TopicName,
                        false,
                        publisherWrapper.InstanceCount));
                };

                publisherWrapper.SampleDeleted += (sender, args) =>
                {
                    _monitoringEndpointTopicUsagePublisher.QueueReceptionInformation(CreateReceptionMessage(args.DataSample,
                        new SampleInfoReader<T>(args),
                        transportChannelConfig.TopicName,
                        true,
                        publisherWrapper.InstanceCount));
                };
            }

            // Only state topics feed the notification subjects. Publish and remove both go through
            // InternalNotifyInstanceUpdated, and the resulting args carry no delete marker, so
            // subscribers see both as updates.
            if (publisherWrapper.QoS == QosProfile.RenlarexBuiltinProfilesDefaultStateProfileKeepAll)
            {
                publisherWrapper.SubscribePublishCallBack(x => InternalNotifyInstanceUpdated(publisherWrapper.TopicGroupName, x), false);
                publisherWrapper.SubscribeRemoveCallBack(x => InternalNotifyInstanceUpdated(publisherWrapper.TopicGroupName, x), false);
            }

            // The action is stored, not run. It takes whichever hub manager is handed to the
            // wrapper, for example through RegisterHubManager. The monitoring check inside it is
            // evaluated again each time the action runs.
            publisherWrapper.RegisterHubManagerSubscribeAction(hubManager =>
            {
                // Gives the hub manager a per-sample change test. HasChanged decides whether a
                // sample differs from what this topic already holds.
                hubManager.AddChangeCheck<T>(transport => HasChanged(publisherWrapper,
                    transport));
                hubManager.Subscribe<T>(transport => PublishOnDataMessageBus(publisherWrapper.DataPublisher,
                    transport,
                    injector));
                hubManager.SubscribeRemove<T>(transport => DeleteOnDataMessagebus(publisherWrapper.DataPublisher,
                    transport,
                    injector));
                // Message logging is subscribed alongside the bus publish and remove, so every
                // sample that goes to the bus is also written as a log entry.
                hubManager.Subscribe<T>(transport => _messageLoggingHandler.WriteEntry(transport));
                hubManager.SubscribeRemove<T>(transport => _messageLoggingHandler.WriteRemovedEntry(transport));

                if (TopicShouldBeMonitored(transportChannelConfig))
                {
                    hubManager.Subscribe<T>(transport =>
                    {
                        _monitoringEndpointTopicUsagePublisher.QueuePublishInformation(CreatePublishMessage(
                            transport, transportChannelConfig.TopicName, false));
                    });
                    hubManager.SubscribeRemove<T>(transport =>
                        _monitoringEndpointTopicUsagePublisher.QueuePublishInformation(CreatePublishMessage(transport,
                            transportChannelConfig.TopicName,
                            true)));
                }
            });
        }

        /// <summary>
        /// Change detection only makes sense for state topics. Any other QoS logs a warning and
        /// returns true, so the sample is always treated as changed.
        /// </summary>
        private bool HasChanged<T>(IInternalPublisherWrapper<T> publisherWrapper, T sample)
            where T : class, IDataTransportType, new()
        {
            if (publisherWrapper.QoS != QosProfile.RenlarexBuiltinProfilesDefaultStateProfileKeepAll)
            {
                _loggingApplicationHandler.Warn("Attempt to send data with the change detection flag on a non state info topic where this is not applicable.");
                return true;
            }

            // A null filter from the key filter factory means the topic has no key. The single
            // stored instance is then compared instead of a keyed lookup.
            var filter = publisherWrapper.KeyFilterFactory(sample);
            T existingSample;
            if (filter == null)
            {
                // this case applies to a non key topic (e.g. Timing)
                existingSample = publisherWrapper.GetInstances().FirstOrDefault();
            }
            else
            {
                existingSample = publisherWrapper.GetInstance(filter);
            }

            // With no stored instance, the sample counts as new and the result is true. Otherwise
            // the wrapper's comparer decides.
            return existingSample == null || publisherWrapper.SampleComparer.HasChanged(existingSample, sample);
        }

        private bool TopicShouldBeMonitored(TransportChannelConfig transportChannelConfig)
        {
            // The global switch defaults to true when the participant config, its configuration or
            // its monitoring settings are null. The topic must also opt in, and the monitoring
            // publisher must already be initialized.
            return (ParticipantConfig?.Configuration?.MonitoringSettings?.TsfMonitoringEnabled).GetValueOrDefault(true)
                   && transportChannelConfig.RegisterForMonitoring
                   && _monitoringEndpointTopicUsagePublisher.Initialized;
        }

        /// <summary>
        /// Builds args with only the instance and its static type; the other constructor arguments
        /// are null. An exception thrown by a subscriber of the subject is logged instead of
        /// propagating into the wrapper's callback.
        /// </summary>
        private void InternalNotifyInstanceUpdated<T>(string topicGroupName, T instance) where T : IDataTransportType
        {
            if (_generalizedNotificationHandler.TryGetValue(topicGroupName, out var subject))
            {
                var args = new DataTransportReceivedEventArgs(instance, null, typeof(T), null);

                try
                {
                    subject.OnNext(args);
                }
                catch (Exception ex)
                {
                    _loggingApplicationHandler.Error(
                        ex,
                        "Error while calling the generalized notification event handler.");
                }
            }
        }

        /// <summary>
        /// Copies the handler list under its lock, then calls the handlers outside the lock. A
        /// handler can therefore register or unregister delegates without hitting a modified
        /// collection or waiting on the lock it is running under.
        /// </summary>
        private void RemoveCallbackDelegate(string topicGroupName, DataTransportReceivedEventArgs args)
        {
            if (_generalizedRemoveHandler.TryGetValue(topicGroupName, out var eventHandlers))
            {
                List<EventHandler<DataTransportReceivedEventArgs>> snapshot;
                lock (eventHandlers)
                {
                    snapshot = eventHandlers.ToList();
                }

                foreach (var eventHandler in snapshot)
                {
                    // Each handler has its own try, so one failing handler does not stop the rest.
                    // For example, with handlers A, B and C where B throws, A and C still run and
                    // B's exception is logged.
                    try
                    {
                        eventHandler(this, args);
                    }
                    catch (Exception ex)
                    {
                        _loggingApplicationHandler.Error(
                            ex,
                            "Error while calling the generalized remove event handler.");
                    }
                }
            }

            // Written whether or not any handler was registered for the group.
            _loggingTraceHandler.Message($"Remove instance for Topic {args.TopicName} from STDK DMB");
        }

        /// <summary>
        /// Mirrors RemoveCallbackDelegate for updates: a copy is taken under the list lock, each
        /// handler runs in its own try, and the trace line is written regardless.
        /// </summary>
        private void PublishCallbackDelegate(string topicGroupName, DataTransportReceivedEventArgs args)
        {
            if (_generalizedReceiveHandler.TryGetValue(topicGroupName, out var eventHandlers))
            {
                List<EventHandler<DataTransportReceivedEventArgs>> snapshot;
                lock (eventHandlers)
                {
                    snapshot = eventHandlers.ToList();
                }

                foreach (var eventHandler in snapshot)
                {
                    try
                    {
                        eventHandler(this, args);
                    }
                    catch (Exception ex)
                    {
                        _loggingApplicationHandler.Error(
                            ex,
                            "Error while calling the generalized receive event handler.");
                    }
                }
            }
            _loggingTraceHandler.Message($"Receive instance for Topic {args.TopicName} from STDK DMB");
        }

        /// <summary>
        /// A single publisher config for the marker topic. Its group name is null, so it only
        /// matches group lookups made with null. The multicast group is fixed at -1.
        /// </summary>
        private IEnumerable<TransportChannelConfig> GetMarkerConfig()
        {
            var result = new List<TransportChannelConfig>
            {
                new TransportChannelConfig
                {
                    TopicName = "STF-Marker",
                    TopicGroupName = null,
                    ParticipantType = typeof(DataPublisher<Marker>),
                    QoS = QosProfile.RenlarexBuiltinProfilesDefaultProfileKeepAll,
                    ParticipantConfigType = typeof(DataPublisherConfig),
                    ParticipantTransportType = typeof(Marker),
                    MultiCastGroup = -1,
                    RegisterForMonitoring = true
                }
            };

            return result;
        }

        /// <summary>
        /// An iterator, so ParticipantConfig is read only when the sequence is enumerated. In
        /// Initialize that happens after ParticipantConfig has been assigned. A missing heartbeat
        /// multicast group becomes -1.
        /// </summary>
        private IEnumerable<TransportChannelConfig> GetPushedUnderneathSubscriberParticipants()
        {
            yield return
                new TransportChannelConfig
                {
                    FilterType = typeof(HeartbeatKeyFilter),
                    ParticipantConfigType = typeof(DataSubscriberConfig<Heartbeat>),
                    ParticipantTransportType = typeof(Heartbeat),
                    ParticipantType = typeof(DataSubscriber<Heartbeat>),
                    QoS = QosProfile.RenlarexBuiltinProfilesDefaultProfileKeepAll,
                    MultiCastGroup = ParticipantConfig.HeartBeatMultiCastGroup.GetValueOrDefault(-1),
                    TopicName = "STF-Heartbeat",
                    TopicGroupName = string.Empty
                };
        }

        /// <summary>
        /// Only Splitter, Storage and Daisy participants get the extra heartbeat subscriber and
        /// marker publisher. Every other type gets an empty sequence.
        /// </summary>
        private IEnumerable<TransportChannelConfig> GetInternalTopicsToAttach(ParticipantType participantType, bool standalone)
        {
            switch (participantType)
            {
                case ParticipantType.Splitter:
                case ParticipantType.Storage:
                case ParticipantType.Daisy:
                    return GetPushedUnderneathSubscriberParticipants().Union(GetMarkerConfig());
                default:
                    return Enumerable.Empty<TransportChannelConfig>();
            }
        }

        #endregion

        #region public methods (interface)

        /// <summary>
        /// Set only at the very end of Initialize, so it stays false if creating or wrapping any
        /// channel throws.
        /// </summary>
        public bool Initialized { get; private set; }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A second or concurrent call returns at the flag check. The lock is released before the
        /// wrappers are disposed, so those disposals run without holding it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (_syncRoot)
            {
                if (_isDisposing || _isDisposed)
                {
                    return;
                }

                _isDisposing = true;
            }

            if (disposing)
            {
                // Null values are skipped. The map is cleared after all wrappers are disposed, so
                // later lookups find no topics.
                foreach (var keyValuePair in _internalParticipantWrappers)
                {
                    keyValuePair.Value?.Dispose();
                }

                _internalParticipantWrappers.Clear();
            }

            _isDisposed = true;
        }

        /// <summary>
        /// The order matters: ParticipantConfig and _participantType are assigned first, because
        /// the monitoring check and the injector lookup in the wrap step read them. The standalone
        /// flag is true when FailoverStratum is negative, for example -1.
        /// </summary>
        public void Initialize(IParticipantConfig participantConfig)
        {
            ParticipantConfig = participantConfig;
            _messageLoggingHandler.Init(participantConfig);
            _participantType = participantConfig.ParticipantType;

            // Each config goes through two steps: a connector is created, then that connector is
            // wrapped. A duplicate topic name is logged and skipped in the wrap step instead of
            // throwing.
            foreach (var transportChannelConfig in _internalPublisherWrapperFactory.GetTransportChannelConfigs(participantConfig, participantConfig.Configuration.FailoverStratum < 0).Union(GetInternalTopicsToAttach(_participantType, participantConfig.Configuration.FailoverStratum < 0)))
            {
                var busParticipant = InternalCreateTransportChannelConnector(transportChannelConfig);
                WrapTransportChannel(busParticipant, transportChannelConfig);
            }

            Initialized = true;
        }

        

      

        /// <summary>
        /// Filters wrappers by group name using ordinal equality, then groups them by transport
        /// type. For example, two wrappers of type Heartbeat in group "" yield one Heartbeat entry
        /// holding a list of two.
        /// </summary>
        public IDictionary<Type, IList<IInternalParticipantWrapper>> GetTransportChannels(string topicGroupName)
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            return _internalParticipantWrappers.Values.Where(x => x.TopicGroupName == topicGroupName).GroupBy(x => x.TransportType).ToDictionary(x => x.Key, x => x.ToList() as IList<IInternalParticipantWrapper>);
        }

        /// <summary>
        /// Hands the hub manager to every wrapper in the group. The cast assumes each stored
        /// wrapper also implements the non-generic IInternalPublisherWrapper.
        /// </summary>
        public void RegisterHubManager(string topicGroupName, IInternalHubManager hubManager)
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            foreach (var wrapper in _internalParticipantWrappers.Values.Where(x => x.TopicGroupName == topicGroupName))
            {
               ((IInternalPublisherWrapper)wrapper).Subscribe(hubManager);
            }
        }

        public void RegisterGeneralReceiveDelegate(string topicGroupName, EventHandler<DataTransportReceivedEventArgs> @delegate)
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(topicGroupName, "topicGroupName").IsNotNull();
            Ensure.That(@delegate, "delegate").IsNotNull();

            try
            {
                // The first registration for a group creates the list. Later registrations append
                // under the list lock. The same delegate can be added more than once, and it is
                // then called once per registration.
                _generalizedReceiveHandler.AddOrUpdate(
                    topicGroupName,
                    key => new List<EventHandler<DataTransportReceivedEventArgs>> { @delegate },
                    (key, value) =>
                    {
                        lock (value)
                        {
                            value.Add(@delegate);
                        }
                        return value;
                    });
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown, so the caller is not told that the
                // registration did not happen.
                _loggingApplicationHandler.Error(ex, $"TransportChannelManager try to subscribe to the generalized receive event for {topicGroupName} failed.");
            }
        }

        public void UnRegisterGeneralReceiveDelegate(string topicGroupName, EventHandler<DataTransportReceivedEventArgs> @delegate)
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(topicGroupName, "topicGroupName").IsNotNull();
            Ensure.That(@delegate, "delegate").IsNotNull();

            // List.Remove takes out only the first matching registration. A delegate that is not
            // in the list is ignored silently, while a group that was never registered logs an
            // error.
            if (_generalizedReceiveHandler.TryGetValue(topicGroupName, out var value))
            {
                lock (value)
                {
                    value.Remove(@delegate);
                }
            }
            else
            {
                _loggingApplicationHandler.Error($"TransportChannelManager try to unsubscribe to the generalized receive event for {topicGroupName} failed.");
            }
        }

        public void RegisterGeneralRemoveDelegate(string topicGroupName, EventHandler<DataTransportReceivedEventArgs> @delegate)
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(topicGroupName, "topicGroupName").IsNotNull();
            Ensure.That(@delegate, "delegate").IsNotNull();

            try
            {
                // Same add-or-append pattern as the receive registration, but for the remove lists
                // that RemoveCallbackDelegate reads.
                _generalizedRemoveHandler.AddOrUpdate(
                    topicGroupName,
                    key => new List<EventHandler<DataTransportReceivedEventArgs>> { @delegate },
                    (key, value) =>
                    {
                        lock (value)
                        {
                            value.Add(@delegate);
                        }
                        return value;
                    });
            }
            catch (Exception ex)
            {
                _loggingApplicationHandler.Error(ex, $"TransportChannelManager try to subscribe to the generalized remove event for {topicGroupName} failed.");
            }
        }

        public void UnRegisterGeneralRemoveDelegate(string topicGroupName, EventHandler<DataTransportReceivedEventArgs> @delegate)
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(topicGroupName, "topicGroupName").IsNotNull();
            Ensure.That(@delegate, "delegate").IsNotNull();

            // Removal follows the same rules as UnRegisterGeneralReceiveDelegate: only the first
            // match is removed, and an unknown group logs an error.
            if (_generalizedRemoveHandler.TryGetValue(topicGroupName, out var value))
            {
                lock (value)
                {
                    value.Remove(@delegate);
                }
            }
            else
            {
                _loggingApplicationHandler.Error($"TransportChannelManager try to unsubscribe to the generalized remove event for {topicGroupName} failed.");
            }
        }

        public IObservable<DataTransportReceivedEventArgs> SubscribeGeneralNotification(
            string topicGroupName)
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(topicGroupName, "topicGroupName").IsNotNull();

            try
            {
                // Every caller for the same group gets the same subject. Subscribers therefore
                // share one stream, which InternalNotifyInstanceUpdated feeds for state topics
                // only.
                return _generalizedNotificationHandler
                   .AddOrUpdate(
                        topicGroupName,
                        key => new Subject<DataTransportReceivedEventArgs>(),
                        (key, value) => value);
            }
            catch (Exception ex)
            {
                _loggingApplicationHandler.Error(ex, $"TransportChannelManager try to subscribe to the generalized notification event for {topicGroupName} failed.");
                // Callers must handle a null result, which is returned when the subject could not
                // be obtained.
                return null;
            }
        }
        public IEnumerable<string> GetTopicGroups()
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            // Evaluated lazily, so the result reflects the wrappers present when it is enumerated.
            // Null and empty group names appear as separate entries.
            return _internalParticipantWrappers.Values.Select(x => x.TopicGroupName).Distinct();
        }

        /// <summary>
        /// Has no Initialized check and reads ParticipantConfig.Configuration directly. Only
        /// state-QoS wrappers are reinitialized, while the monitoring counters are reset for every
        /// topic.
        /// </summary>
        public void ReInitialize()
        {
            _loggingApplicationHandler.Warn("Reinitialize TSF Publisher " + ParticipantConfig.Configuration.ParticipantName + " endpoint.");
            
            foreach (var internalParticipantWrapper in _internalParticipantWrappers)
            {
                if (internalParticipantWrapper.Value.QoS == QosProfile.RenlarexBuiltinProfilesDefaultStateProfileKeepAll)
                {
                    internalParticipantWrapper.Value.Reinitialize();    
                }

                // Reset the Monitoring counters...
                _monitoringEndpointTopicUsagePublisher.ResetMonitoringInfo(internalParticipantWrapper.Value.TopicName);
            }
        }

        /// <summary>
        /// A non-empty name deletes on that one topic, whatever its QoS. The key lookup is exact
        /// and case-sensitive, and a missing topic returns false.
        /// </summary>
        public bool DeleteStateInfo(string topicName, bool force)
        {
            if (!string.IsNullOrEmpty(topicName))
            {
                IInternalParticipantWrapper internalParticipantWrapper;
                return (_internalParticipantWrappers.TryGetValue(topicName, out internalParticipantWrapper) && internalParticipantWrapper.DeleteInstances(force));
            }

            // Reached only with a null or empty name, so the name test below always passes and
            // every state-QoS wrapper is considered. With no such wrappers the result stays true.
            var result = true;
            foreach (var internalParticipantWrapper in _internalParticipantWrappers)
            {
                if (internalParticipantWrapper.Value.QoS == QosProfile.RenlarexBuiltinProfilesDefaultStateProfileKeepAll &&
                    (string.IsNullOrEmpty(topicName) || internalParticipantWrapper.Value.TopicName.Equals(topicName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // The && short-circuits: after the first false, the remaining wrappers are not
                    // asked to delete. For example, with three state topics where the second
                    // returns false, the third is skipped and false is returned.
                    result = result && internalParticipantWrapper.Value.DeleteInstances(force);
                }
            }

            return result;
        }

        /// <summary>
        /// Assigned by Initialize but publicly settable. TopicShouldBeMonitored, the heartbeat
        /// config and ReInitialize read it.
        /// </summary>
        public IParticipantConfig ParticipantConfig { get; set; }
        #endregion
    }
}
