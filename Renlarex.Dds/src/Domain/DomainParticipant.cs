/*
 * Wraps one native domain participant as a managed entity. Nearly every query, QoS setting,
 * lookup, discovery and ignore call is forwarded to the NativeDomainParticipant held in Native,
 * and native pointers that come back are turned into managed wrappers through FromNative or
 * GetManagedEntity. Topics, publishers and subscribers are built by passing this participant to
 * their constructors. Two reflection-based overloads route untyped requests to the matching
 * generic overloads. Each listener event has a private backing delegate whose public add and
 * remove accessors switch the matching StatusMask bit on the listener manager under Lock(), and
 * internal Invoke methods raise those delegates. Dispose releases the dynamic-type plugins and the
 * task dispatcher, then tears down contained entities before the base entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Publication;
using Renlarex.Dds.NativeInterface.Subscription;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Utility;
using Time = Omg.Dds.Core.Time;

namespace Renlarex.Dds.Domain
{
    /// <summary>
    /// Sealed participant entity. Beside Native it caches the implicit and builtin endpoints, keeps
    /// the registered dynamic-type plugins and owns a lazily started dispatcher. That cached and
    /// listed state is changed under Lock(), except on the finalizer path of Dispose.
    /// </summary>
    public sealed class DomainParticipant : Entity
    {
        /// <summary>
        /// Representation of a <see href="UserManual::DDS_DomainParticipant_t">
        /// <c>DDS_DomainParticipant</c></see> in this programming language.
        /// </summary>
        internal NativeDomainParticipant Native { get; }

        /// <summary>
        /// Null until the first read of ImplicitSubscriber or ImplicitPublisher, then cached for
        /// all later reads.
        /// </summary>
        private Subscriber implicitSubscriber;
        private Publisher implicitPublisher;

        /// <summary>
        /// Null until BuiltinSubscriber is first read; it stays null for a participant that never
        /// asks for it.
        /// </summary>
        private Subscriber builtinSubscriber;

        /// <summary>
        /// Used by every event accessor and by ResetEvents to change which statuses the native
        /// listener reports. Each of those calls takes place inside Lock().
        /// </summary>
        private ListenerManager<NativeDomainParticipant> listenerManager;

        /// <summary>
        /// The first read builds and starts the dispatcher, and later reads return that same
        /// instance.
        /// </summary>
        public WaitSetAsyncDispatcher InternalTaskDispatcher => taskDispatcher.Value;

        /// <summary>
        /// Receives the plugin object returned by each dynamic type registration. Nothing in this
        /// class reads the list back, so holding the entries only keeps them referenced until
        /// Dispose clears it.
        /// </summary>
        private readonly List<object> registeredDynamicDataPlugins = new List<object>();
        /// <summary>
        /// Lazy is built with the default thread-safety mode, so concurrent first reads of
        /// InternalTaskDispatcher create and start a single dispatcher, not one per thread.
        /// </summary>
        private readonly Lazy<WaitSetAsyncDispatcher> taskDispatcher = new Lazy<WaitSetAsyncDispatcher>(() =>
        {
            var dispatcher = new WaitSetAsyncDispatcher();
            // The dispatcher is started before it is handed out, so the first caller already gets
            // a running dispatcher.
            dispatcher.Run(default);
            return dispatcher;
        });

        internal DomainParticipant(int domainId, bool enable)
        {
            // Both constructors hand this managed object to the native participant together with
            // the domain id and the enable flag. This overload passes no QoS.
            Native = new NativeDomainParticipant(domainId, this, enable);
        }

        internal DomainParticipant(int domainId, DomainParticipantQos qos, bool enable)
        {
            // The QoS goes through NotNull before it reaches the native constructor.
            Native = new NativeDomainParticipant(domainId, qos.NotNull(), this, enable);
        }

        /// <summary>
        /// Teardown runs once: after Disposed is set, a second call returns here without touching
        /// the list, the dispatcher or the contained entities.
        /// </summary>
        private protected override void Dispose(bool disposing)
        {
            if (Disposed) {
                return;
            }

            if (disposing) {
                // On the managed path the list is cleared under the entity lock, so the clear
                // cannot interleave with RegisterType appending to it.
                using (Lock()) {
                    registeredDynamicDataPlugins.Clear();
                }
            } else {
                // On the finalizer path (disposing false) the list is cleared without taking the
                // lock, so finalization never waits on it.
                registeredDynamicDataPlugins.Clear();
            }

            // Checking IsValueCreated avoids building and starting a dispatcher just to dispose it
            // when InternalTaskDispatcher was never read.
            if (taskDispatcher.IsValueCreated) {
                taskDispatcher.Value.Dispose();
            }

            // Contained entities are torn down first, while the native participant is still used
            // to enumerate them. Only afterwards does the base entity dispose itself.
            DisposeContainedEntities();
            base.Dispose(disposing);
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.ImplicitSubscriber"/>
        public Subscriber ImplicitSubscriber {
            get {
                // Creation happens inside Lock(), so two threads reading for the first time at
                // once get the same implicit subscriber rather than two.
                using (Lock()) {
                    if (implicitSubscriber == null) {
                        implicitSubscriber = Subscriber.CreateImplicitSubscriber(this);
                    }

                    return implicitSubscriber;
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.ImplicitPublisher"/>
        public Publisher ImplicitPublisher {
            get {
                using (Lock()) {
                    // Uses the same create-once-under-lock scheme as ImplicitSubscriber, cached in
                    // implicitPublisher.
                    if (implicitPublisher == null) {
                        implicitPublisher = Publisher.CreateImplicitPublisher(this);
                    }

                    return implicitPublisher;
                }
            }
        }
        
        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.BuiltinSubscriber"/>
        public Subscriber BuiltinSubscriber {
            get {
                using (Lock()) {
                    // Created on first demand through CreateBuiltinSubscriber and cached; later
                    // reads return the cached object.
                    if (builtinSubscriber == null) {
                        builtinSubscriber = Subscriber.CreateBuiltinSubscriber(this);
                    }

                    return builtinSubscriber;
                }
            }
        }

        // -- Factory methods

        public delegate void InvalidLocalIdentityAdvanceNoticeEventHandler(
                DomainParticipant participant,
                InvalidLocalIdentityAdvanceNoticeStatus status);

        /// <summary>
        /// Read from the native participant on each access; nothing is cached here.
        /// </summary>
        public int DomainId => Native.DomainId;

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.Qos"/>
        public DomainParticipantQos Qos {
            // Each get reads from Native and each set writes to Native. The setter passes the
            // value through NotNull first, as every default-QoS setter below does.
            get => Native.Qos;
            set => Native.Qos = value.NotNull();
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.DefaultPublisherQos"/>
        public PublisherQos DefaultPublisherQos {
            get => Native.DefaultPublisherQos;
            set => Native.DefaultPublisherQos = value.NotNull();
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.DefaultSubscriberQos"/>
        public SubscriberQos DefaultSubscriberQos {
            get => Native.DefaultSubscriberQos;
            set => Native.DefaultSubscriberQos = value.NotNull();
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.DefaultTopicQos"/>
        public TopicQos DefaultTopicQos {
            get => Native.DefaultTopicQos;
            set => Native.DefaultTopicQos = value.NotNull();
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.DefaultDataReaderQos"/>
        public DataReaderQos DefaultDataReaderQos {
            get => Native.DefaultDataReaderQos;
            set => Native.DefaultDataReaderQos = value.NotNull();
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.DefaultDataWriterQos"/>
        public DataWriterQos DefaultDataWriterQos {
            get => Native.DefaultDataWriterQos;
            set => Native.DefaultDataWriterQos = value.NotNull();
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.CreateTopic"/>
        public Topic<T> CreateTopic<T>(string name) => new Topic<T>(this, name.NotNull());

        /// <summary>
        /// Variant with an explicit type name. Both strings pass through NotNull before the Topic
        /// constructor runs.
        /// </summary>
        public Topic<T> CreateTopic<T>(string name, string typeName) =>
                new Topic<T>(this, name.NotNull(), typeName.NotNull());

        public Topic<T> CreateTopic<T>(string name, TopicQos qos) =>
                new Topic<T>(this, name.NotNull(), qos.NotNull());

        public Topic<T> CreateTopic<T>(string name, string typeName, TopicQos qos) =>
                new Topic<T>(this, name.NotNull(), typeName.NotNull(), qos.NotNull());

        /// <summary>
        /// Untyped entry point. Reflection picks the CreateTopic overload whose only parameter is a
        /// string, which is the generic CreateTopic&lt;T&gt;(string), closes it over topicType and
        /// calls it. For example, CreateTopic("Sensors", typeof(Reading)) ends up as
        /// CreateTopic&lt;Reading&gt;("Sensors"). As with any MethodInfo.Invoke, exceptions thrown
        /// by the target arrive wrapped in TargetInvocationException.
        /// </summary>
        public IAnyTopic CreateTopic(string name, Type topicType) =>
            (IAnyTopic)typeof(DomainParticipant).GetMethod("CreateTopic", new Type[] { typeof(string) })
                                                .MakeGenericMethod(new[] { topicType })
                                                .Invoke(this, new object[] { name });

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.CreateTopic(string,DynamicType)"/>
        public Topic<DynamicData> CreateTopic(string name, DynamicType type)
        {
            // The dynamic type is registered under its own Name before the topic is built, so the
            // Topic constructor receives a type name that is already registered on this
            // participant.
            type.NotNull();

            // Each call registers again and appends another plugin to
            // registeredDynamicDataPlugins, even when an earlier call already registered the same
            // type.
            RegisterType(type.Name, type);
            return new Topic<DynamicData>(this, name, type.Name);
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.CreateTopic(string,DynamicType,TopicQos)"/>
        public Topic<DynamicData> CreateTopic(string name, DynamicType type, TopicQos qos)
        {
            // Follows the same register-then-create order as the overload above; only the QoS is
            // added, passed through NotNull.
            type.NotNull();

            RegisterType(type.Name, type);
            return new Topic<DynamicData>(this, name, type.Name, qos.NotNull());
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.RegisterType(string,DynamicType)"/>
        public void RegisterType(string name, DynamicType type)
        {
            // Uses the single shared, default-constructed TypeSerializationProperty declared at
            // the end of this class.
            RegisterType(name, type, defaultSerializationProperty);
        }

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.RegisterType(string,DynamicType,TypeSerializationProperty)"/>
        public void RegisterType(
                string name,
                DynamicType type,
                TypeSerializationProperty serializationProperty)
        {
            // The native registration and the list append happen under one lock, so a managed
            // Dispose cannot clear the list between them.
            using (Lock()) {
                // The native side receives the DynamicType's own Native handle. The plugin it
                // returns is what gets kept in registeredDynamicDataPlugins.
                var plugin = Native.RegisterDynamicDataType(name.NotNull(),
                                                            type.NotNull().Native,
                                                            serializationProperty.NotNull());
                registeredDynamicDataPlugins.Add(plugin);
            }
        }

        /// <summary>
        /// All four arguments pass through NotNull before the ContentFilteredTopic constructor
        /// runs.
        /// </summary>
        public ContentFilteredTopic<T> CreateContentFilteredTopic<T>(
                string name,
                Topic<T> relatedTopic,
                Filter filter) =>
                new ContentFilteredTopic<T>(this, name.NotNull(), relatedTopic.NotNull(), filter.NotNull());

        public AnyContentFilteredTopic CreateContentFilteredTopic(
                string name,
                IAnyTopic relatedTopic,
                Filter filter)
        {
            // The related topic's runtime type must carry exactly one generic argument, and Single
            // throws otherwise. For example, Topic<Reading> yields Reading.
            var type = relatedTopic.GetType().GetGenericArguments().Single();
            // Among this class's public methods, exactly one generic method is named
            // CreateContentFilteredTopic, so Single finds it. It is then closed over the type
            // found above and invoked with the original three arguments.
            return (AnyContentFilteredTopic)typeof(DomainParticipant).GetMethods()
                        .Single(m => (m.Name == "CreateContentFilteredTopic") && m.IsGenericMethod)
                        .MakeGenericMethod(new[] { type })
                        .Invoke(this, new object[] { name, relatedTopic, filter });
        }

        [return: MaybeNull]
        public ITopicDescription LookupTopicDescription(string name)
        {
            // A zero pointer from the native lookup means nothing was found, and the method
            // returns null. Otherwise the pointer is mapped to its managed wrapper. Every Lookup
            // method below follows this same check-then-map pattern.
            var nativeTopicDescription = Native.LookupTopicDescription(name.NotNull());
            if (nativeTopicDescription == IntPtr.Zero) {
                return null;
            }

            // GetManagedEntity maps the native pointer to its managed topic description object.
            return TopicDescription.GetManagedEntity(nativeTopicDescription);
        }

        [return: MaybeNull]
        public Publisher LookupPublisher(string name)
        {
            // The name is checked with NotNull before the native call; a zero result becomes null,
            // and any other pointer is mapped through Publisher.FromNative.
            var nativePublisher = Native.LookupPublisher(name.NotNull());
            if (nativePublisher == IntPtr.Zero) {
                return null;
            }

            return Publisher.FromNative(nativePublisher);
        }

        [return: MaybeNull]
        public Subscriber LookupSubscriber(string name)
        {
            var nativeSubscriber = Native.LookupSubscriber(name.NotNull());
            if (nativeSubscriber == IntPtr.Zero) {
                return null;
            }

            return Subscriber.FromNative(nativeSubscriber);
        }

        [return: MaybeNull]
        public DataReader<T> LookupDataReader<T>(string name)
        {
            var nativeReader = Native.LookupDataReader(name.NotNull());
            if (nativeReader == IntPtr.Zero) {
                return null;
            }

            // Typed variant that yields DataReader<T>. The overload below returns the untyped
            // AnyDataReader for the same native pointer.
            return DataReader<T>.FromNative(nativeReader);
        }

        [return: MaybeNull]
        public AnyDataReader LookupDataReader(string name)
        {
            var nativeReader = Native.LookupDataReader(name.NotNull());
            // Untyped counterpart of the generic lookup. It issues the same native call but maps
            // through AnyDataReader.FromNative.
            if (nativeReader == IntPtr.Zero) {
                return null;
            }

            return AnyDataReader.FromNative(nativeReader);
        }

        [return: MaybeNull]
        public DataWriter<T> LookupDataWriter<T>(string name)
        {
            var nativeWriter = Native.LookupDataWriter(name.NotNull());
            // Writer lookups mirror the reader ones: a zero pointer gives null, otherwise the
            // pointer goes through the typed or untyped FromNative.
            if (nativeWriter == IntPtr.Zero) {
                return null;
            }

            return DataWriter<T>.FromNative(nativeWriter);
        }

        [return: MaybeNull]
        public AnyDataWriter LookupDataWriter(string name)
        {
            var nativeWriter = Native.LookupDataWriter(name.NotNull());
            if (nativeWriter == IntPtr.Zero) {
                return null;
            }

            return AnyDataWriter.FromNative(nativeWriter);
        }

        public bool IsTypeRegistered(string typeName)
            => Native.IsTypeRegistered(typeName.NotNull());

        /// <summary>
        /// Forwards the name directly to Native; no NotNull check is applied here.
        /// </summary>
        public DynamicType GetDynamicType(string typeName) => Native.GetDynamicType(typeName);

        public void ResumeEndpointDiscovery(InstanceHandle remoteParticipantHandle)
        {
            // The remote participant handle is forwarded to Native unchanged.
            Native.ResumeEndpointDiscovery(remoteParticipantHandle);
        }

        /// <summary>
        /// Maps a native participant pointer back to its managed DomainParticipant through
        /// NativeEntity.GetManagedEntity.
        /// </summary>
        internal static DomainParticipant FromNative(IntPtr nativeEntity)
                => NativeEntity.GetManagedEntity<DomainParticipant>(nativeEntity, true);

        // -- Extended getters

        public Time CurrentTime => Native.CurrentTime.FromNative();

        /// <summary>
        /// Fills a native sequence through get_topics and passes the return code to
        /// ReturnCode.CheckResult. It converts to managed objects inside the using block, before
        /// the sequence is released. Each read makes a fresh native query, so the result reflects
        /// the moment of the call.
        /// </summary>
        public IEnumerable<ITopicDescription> Topics
        {
            get {
                using (var topics = NativeTopic.CreateSequence()) {
                    ReturnCode.CheckResult(DDS_DomainParticipant.get_topics(Native.Handle, ref topics.Native));
                    return topics.FromNative();
                }
            }
        }

        /// <summary>
        /// Same native-sequence pattern as Topics, over the participant's content-filtered topics.
        /// </summary>
        public IEnumerable<AnyContentFilteredTopic> ContentFilteredTopics
        {
            get {
                using (var filteredTopics = NativeContentFilteredTopic.CreateSequence()) {
                    ReturnCode.CheckResult(
                        DDS_DomainParticipant.get_contentfilteredtopics(Native.Handle, ref filteredTopics.Native));
                    return filteredTopics.FromNative();
                }
            }
        }

        /// <summary>
        /// Same native-sequence pattern, over subscribers. DisposeContainedEntities enumerates this
        /// list.
        /// </summary>
        public IEnumerable<Subscriber> Subscribers
        {
            get {
                using (var subscribers = NativeSubscriber.CreateSequence()) {
                    ReturnCode.CheckResult(DDS_DomainParticipant.get_subscribers(Native.Handle, ref subscribers.Native));
                    return subscribers.FromNative();
                }
            }
        }
        
        /// <summary>
        /// Same native-sequence pattern, over publishers. DisposeContainedEntities also enumerates
        /// this list.
        /// </summary>
        public IEnumerable<Publisher> Publishers
        {
            get {
                using (var publishers = NativePublisher.CreateSequence()) {
                    ReturnCode.CheckResult(DDS_DomainParticipant.get_publishers(Native.Handle, ref publishers.Native));
                    return publishers.FromNative();
                }
            }
        }

        /// <summary>
        /// Yields handles only; per-handle data comes from GetDiscoveredParticipantData.
        /// </summary>
        public IEnumerable<InstanceHandle> DiscoveredParticipants => Native.DiscoveredParticipants;

        public IEnumerable<InstanceHandle> DiscoveredParticipantsFromSubjectName(string subjectName)
            => Native.DiscoveredParticipantsFromSubjectName(subjectName);

        public IEnumerable<InstanceHandle> DiscoveredTopics => Native.DiscoveredTopics;

        public TopicBuiltinTopicData GetDiscoveredTopicData(in InstanceHandle topicHandle)
            => Native.GetDiscoveredTopicData(topicHandle);

        /// <summary>
        /// Lazy iterator: nothing is queried until enumeration starts, and each enumeration reads
        /// DiscoveredTopics afresh. A handle for which TryGetDiscoveredTopicData gives null is
        /// skipped. So three discovered handles can produce fewer than three entries.
        /// </summary>
        public IEnumerable<TopicBuiltinTopicData> GetDiscoveredTopicData()
        {
            foreach (var topicHandle in DiscoveredTopics) {
                var data = Native.TryGetDiscoveredTopicData(topicHandle);
                if (data != null) {
                    yield return data;
                }
            }
        }

        /// <summary>
        /// The single-handle form calls GetDiscoveredParticipantData, not the Try variant used by
        /// the enumerating overload below.
        /// </summary>
        public ParticipantBuiltinTopicData GetDiscoveredParticipantData(in InstanceHandle participantHandle)
            => Native.GetDiscoveredParticipantData(participantHandle);

        /// <summary>
        /// May return null, as the MaybeNull attribute marks.
        /// </summary>
        [return: MaybeNull]
        public string GetDiscoveredParticipantSubjectName(in InstanceHandle participantHandle)
            => Native.GetDiscoveredParticipantSubjectName(participantHandle);

        /// <summary>
        /// Uses the same skip-on-null iterator as GetDiscoveredTopicData(), over
        /// DiscoveredParticipants.
        /// </summary>
        public IEnumerable<ParticipantBuiltinTopicData> GetDiscoveredParticipantData()
        {
            foreach (var participantHandle in DiscoveredParticipants) {
                var data = Native.TryGetDiscoveredParticipantData(participantHandle);
                if (data != null) {
                    yield return data;
                }
            }
        }

        // -- DDS methods

        internal override NativeEntity NativeEntity => Native;

        /// <summary>
        /// Queried from Native on every read, not cached.
        /// </summary>
        public DomainParticipantProtocolStatus DomainParticipantProtocolStatus =>
                Native.GetDomainParticipantProtocolStatus();

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.CreatePublisher()"/>
        public Publisher CreatePublisher() => new Publisher(this, null);

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.CreatePublisher(PublisherQos)"/>
        public Publisher CreatePublisher(PublisherQos qos) => new Publisher(this, qos.NotNull());

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.CreateSubscriber()"/>
        public Subscriber CreateSubscriber() => new Subscriber(this, null);

        /// <inheritdoc cref="Omg.Dds.Domain.DomainParticipant.CreateSubscriber(SubscriberQos)"/>
        public Subscriber CreateSubscriber(SubscriberQos qos) => new Subscriber(this, qos.NotNull());

        /// <summary>
        /// Forwarded straight to the native participant with no managed state involved.
        /// </summary>
        public void AssertLiveliness() => Native.AssertLiveliness();

        /// <summary>
        /// Peer strings pass through NotNull before going to Native. RemovePeer below follows the
        /// same path.
        /// </summary>
        public void AddPeer(string peer) => Native.AddPeer(peer.NotNull());

        public void RemovePeer(string peer) => Native.RemovePeer(peer.NotNull());

        /// <summary>
        /// The ignore calls take the handle by in reference and forward it to Native unchanged.
        /// </summary>
        public void IgnoreParticipant(in InstanceHandle handle) => Native.IgnoreParticipant(handle);

        public void BanishIgnoredParticipants() => Native.BanishIgnoredParticipants();

        public void IgnorePublication(in InstanceHandle handle) => Native.IgnorePublication(handle);

        public void IgnoreSubscription(in InstanceHandle handle) => Native.IgnoreSubscription(handle);

        public void IgnoreTopic(in InstanceHandle handle) => Native.IgnoreTopic(handle);

        public bool ContainsEntity(in InstanceHandle handle) => Native.ContainsEntity(handle);

        public void DisposeContainedEntities()
        {
            // The loop wrappers are not strictly needed, but
            // performance can be maximized if both the subscribers and
            // publishers are freed first, because the topics won't
            // disassociate themselves from the contained DataReaders and
            // DataWriters.

            foreach (var sub in Subscribers) {
                // Each foreach reads its property once, which re-queries the native list at that
                // moment. Entities created before the loop starts are therefore included.
                sub.Dispose();
            }

            // Publishers are disposed after subscribers and before any topic, in keeping with the
            // order the note above describes.
            foreach (var pub in Publishers) {
                pub.Dispose();
            }

            // Content-filtered topics are created over a related topic, and they are disposed
            // before the topics themselves.
            foreach (var filteredTopic in ContentFilteredTopics) {
                filteredTopic.Dispose();
            }

            foreach (var topic in Topics) {
                topic.Dispose();
            }

            // Runs last, after every managed wrapper found by the four enumerations above has been
            // disposed.
            Native.DisposeContainedEntities();
        }
        
        public override string ToString()
        {
            // Example: domain 0 with participant name "sensorHub" gives DomainParticipant[DomainId
            // = 0, Name = sensorHub]. With a null name the Name part is left out, giving
            // DomainParticipant[DomainId = 0]. Reading Qos here goes to Native on each call.
            var builder = new StringBuilder($"DomainParticipant[DomainId = {DomainId}");
            var name = Qos.ParticipantName.Name;
            if (name != null) {
                builder.Append($", Name = {name}");
            }

            builder.Append("]");
            return builder.ToString();
        }
        
        public override void ResetEvents(StatusMask eventsToRemove = StatusMask.All)
        {
            // The native mask is reset first, then each backing delegate whose flag is set in
            // eventsToRemove is dropped. All of this runs under one lock, so the event accessors
            // cannot interleave. HasFlag is true only when every bit of the flag is present, so
            // DataAvailable | SampleLost clears just those two delegates.
            using (Lock()) {
                listenerManager.ResetMask(Native, eventsToRemove);
                if (eventsToRemove.HasFlag(StatusMask.InconsistentTopic)) {
                    InconsistentTopicImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.LivelinessLost)) {
                    LivelinessLostImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.OfferedIncompatibleQos)) {
                    OfferedIncompatibleQosImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.OfferedDeadlineMissed)) {
                    OfferedDeadlineMissedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.PublicationMatched)) {
                    PublicationMatchedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.ReliableReaderActivityChanged)) {
                    ReliableReaderActivityChangedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.ReliableWriterCacheChanged)) {
                    ReliableWriterCacheChangedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.ServiceRequestAccepted)) {
                    ServiceRequestAcceptedImpl = null;
                }

                // The mask name differs from the delegate name here:
                // DataWriterApplicationAcknowledgementReceived maps to
                // ApplicationAcknowledgementReceivedImpl. The same prefix difference holds for
                // DataWriterInstanceReplaced and DataWriterSampleRemoved below.
                if (eventsToRemove.HasFlag(StatusMask.DataWriterApplicationAcknowledgementReceived)) {
                    ApplicationAcknowledgementReceivedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.DataWriterInstanceReplaced)) {
                    InstanceReplacedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.DataWriterSampleRemoved)) {
                    SampleRemovedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.DataOnReaders)) {
                    DataOnReadersImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.DataAvailable)) {
                    DataAvailableImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.SubscriptionMatched)) {
                    SubscriptionMatchedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.LivelinessChanged)) {
                    LivelinessChangedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.RequestedDeadlineMissed)) {
                    RequestedDeadlineMissedImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.RequestedIncompatibleQos)) {
                    RequestedIncompatibleQosImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.SampleLost)) {
                    SampleLostImpl = null;
                }

                if (eventsToRemove.HasFlag(StatusMask.SampleRejected)) {
                    SampleRejectedImpl = null;
                }
            }
        }
        /// <summary>
        /// Backing delegates for the public events below. Each public accessor edits one of these
        /// under Lock() and keeps the listener status mask in step with whether the delegate has
        /// handlers.
        /// </summary>
        private event InvalidLocalIdentityAdvanceNoticeEventHandler
            InvalidLocalIdentityAdvanceNoticeImpl;

        private event InconsistentTopicEventHandler InconsistentTopicImpl;

        private event LivelinessLostEventHandler LivelinessLostImpl;

        private event OfferedIncompatibleQosEventHandler OfferedIncompatibleQosImpl;

        private event OfferedDeadlineMissedEventHandler OfferedDeadlineMissedImpl;

        private event PublicationMatchedEventHandler PublicationMatchedImpl;

        private event ReliableReaderActivityChangedEventHandler
            ReliableReaderActivityChangedImpl;

        private event ReliableWriterCacheChangedEventHandler
            ReliableWriterCacheChangedImpl;

        private event ServiceRequestAcceptedEventHandler ServiceRequestAcceptedImpl;

        private event ApplicationAcknowledgementReceivedEventHandler
            ApplicationAcknowledgementReceivedImpl;

        private event InstanceReplacedEventHandler InstanceReplacedImpl;

        private event SampleRemovedEventHandler SampleRemovedImpl;

        private event DataOnReadersEventHandler DataOnReadersImpl;

        private event SubscriptionMatchedEventHandler SubscriptionMatchedImpl;

        private event DataAvailableEventHandler DataAvailableImpl;

        private event LivelinessChangedEventHandler LivelinessChangedImpl;

        private event RequestedDeadlineMissedEventHandler RequestedDeadlineMissedImpl;

        private event RequestedIncompatibleQosEventHandler RequestedIncompatibleQosImpl;

        private event SampleLostEventHandler SampleLostImpl;

        private event SampleRejectedEventHandler SampleRejectedImpl;

        /// <summary>
        /// Raised through InvokeInvalidLocalIdentityAdvanceNotice, which passes this participant as
        /// the sender.
        /// </summary>
        public event InvalidLocalIdentityAdvanceNoticeEventHandler
            InvalidLocalIdentityAdvanceNotice
        {
            // Every add turns the status on in the listener manager, even when handlers were
            // already attached. Each add accessor below does the same.
            add {
                using (Lock()) {
                    InvalidLocalIdentityAdvanceNoticeImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.InvalidLocalIdentityAdvanceNotice);
                }
            }

            // The status is turned off only once the last handler is gone. With handlers A and B
            // attached, removing A keeps the status on and removing B turns it off. Removing a
            // handler that was never added leaves the delegate unchanged; if it was already null,
            // RemoveStatus is called again.
            remove {
                using (Lock()) {
                    InvalidLocalIdentityAdvanceNoticeImpl -= value;
                    if (InvalidLocalIdentityAdvanceNoticeImpl == null) {
                        listenerManager.RemoveStatus(
                                Native,
                                StatusMask.InvalidLocalIdentityAdvanceNotice);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Topics.ITopicListenerEvents.InconsistentTopic"/>
        public event InconsistentTopicEventHandler InconsistentTopic
        {
            // Uses the same add/remove scheme, for the InconsistentTopic status bit.
            add {
                using (Lock()) {
                    InconsistentTopicImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.InconsistentTopic);
                }
            }

            remove {
                using (Lock()) {
                    InconsistentTopicImpl -= value;
                    if (InconsistentTopicImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.InconsistentTopic);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Publication.IPublisherListenerEvents.LivelinessLost"/>
        public event LivelinessLostEventHandler LivelinessLost
        {
            add {
                using (Lock()) {
                    LivelinessLostImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.LivelinessLost);
                }
            }

            remove {
                using (Lock()) {
                    LivelinessLostImpl -= value;
                    if (LivelinessLostImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.LivelinessLost);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Publication.IPublisherListenerEvents.OfferedIncompatibleQos"/>
        public event OfferedIncompatibleQosEventHandler OfferedIncompatibleQos
        {
            add {
                using (Lock()) {
                    OfferedIncompatibleQosImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.OfferedIncompatibleQos);
                }
            }

            remove {
                using (Lock()) {
                    OfferedIncompatibleQosImpl -= value;
                    if (OfferedIncompatibleQosImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.OfferedIncompatibleQos);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Topics.ITopicListenerEvents.OfferedDeadlineMissed"/>
        public event OfferedDeadlineMissedEventHandler OfferedDeadlineMissed
        {
            add {
                using (Lock()) {
                    OfferedDeadlineMissedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.OfferedDeadlineMissed);
                }
            }

            remove {
                using (Lock()) {
                    OfferedDeadlineMissedImpl -= value;
                    if (OfferedDeadlineMissedImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.OfferedDeadlineMissed);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Publication.IPublisherListenerEvents.PublicationMatched"/>
        public event PublicationMatchedEventHandler PublicationMatched
        {
            add {
                using (Lock()) {
                    PublicationMatchedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.PublicationMatched);
                }
            }

            remove {
                using (Lock()) {
                    PublicationMatchedImpl -= value;
                    if (PublicationMatchedImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.PublicationMatched);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Publication.IPublisherListenerEvents.ReliableReaderActivityChanged"/>
        public event ReliableReaderActivityChangedEventHandler ReliableReaderActivityChanged
        {
            add {
                using (Lock()) {
                    ReliableReaderActivityChangedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.ReliableReaderActivityChanged);
                }
            }

            remove {
                using (Lock()) {
                    ReliableReaderActivityChangedImpl -= value;
                    if (ReliableReaderActivityChangedImpl == null) {
                        listenerManager.RemoveStatus(
                                Native,
                                StatusMask.ReliableReaderActivityChanged);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Publication.IPublisherListenerEvents.ReliableWriterCacheChanged"/>
        public event ReliableWriterCacheChangedEventHandler ReliableWriterCacheChanged
        {
            add {
                using (Lock()) {
                    ReliableWriterCacheChangedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.ReliableWriterCacheChanged);
                }
            }

            remove {
                using (Lock()) {
                    ReliableWriterCacheChangedImpl -= value;
                    if (ReliableWriterCacheChangedImpl == null) {
                        listenerManager.RemoveStatus(
                                Native,
                                StatusMask.ReliableWriterCacheChanged);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Publication.IPublisherListenerEvents.ServiceRequestAccepted"/>
        public event ServiceRequestAcceptedEventHandler ServiceRequestAccepted
        {
            add {
                using (Lock()) {
                    ServiceRequestAcceptedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.ServiceRequestAccepted);
                }
            }

            remove {
                using (Lock()) {
                    ServiceRequestAcceptedImpl -= value;
                    if (ServiceRequestAcceptedImpl == null) {
                        listenerManager.RemoveStatus(
                                Native,
                                StatusMask.ServiceRequestAccepted);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Publication.IPublisherListenerEvents.ApplicationAcknowledgementReceived"/>
        public event ApplicationAcknowledgementReceivedEventHandler
            ApplicationAcknowledgementReceived
        {
            add {
                using (Lock()) {
                    ApplicationAcknowledgementReceivedImpl += value;
                    // Adding the same handler twice puts it in the invocation list twice. One
                    // removal then leaves a copy, so the status stays on until the second removal.
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.DataWriterApplicationAcknowledgementReceived);
                }
            }

            remove {
                using (Lock()) {
                    ApplicationAcknowledgementReceivedImpl -= value;
                    if (ApplicationAcknowledgementReceivedImpl == null) {
                        listenerManager.RemoveStatus(
                                Native,
                                StatusMask.DataWriterApplicationAcknowledgementReceived);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Topics.ITopicListenerEvents.InstanceReplaced"/>
        public event InstanceReplacedEventHandler InstanceReplaced
        {
            add {
                using (Lock()) {
                    InstanceReplacedImpl += value;
                    // The event name lacks the DataWriter prefix that its mask bit carries; keep
                    // the two paired when editing.
                    listenerManager.AddStatus(Native, StatusMask.DataWriterInstanceReplaced);
                }
            }

            remove {
                using (Lock()) {
                    InstanceReplacedImpl -= value;
                    if (InstanceReplacedImpl == null) {
                        listenerManager.RemoveStatus(
                                Native,
                                StatusMask.DataWriterInstanceReplaced);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Publication.IPublisherListenerEvents.SampleRemoved"/>
        public event SampleRemovedEventHandler SampleRemoved
        {
            add {
                using (Lock()) {
                    SampleRemovedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.DataWriterSampleRemoved);
                }
            }

            remove {
                using (Lock()) {
                    SampleRemovedImpl -= value;
                    if (SampleRemovedImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.DataWriterSampleRemoved);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Subscription.ISubscriberListenerEvents.DataOnReaders"/>
        public event DataOnReadersEventHandler DataOnReaders
        {
            // Handlers of this status receive the Subscriber. The reader- and writer-level events
            // instead receive the endpoint that raised them.
            add {
                using (Lock()) {
                    DataOnReadersImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.DataOnReaders);
                }
            }

            remove {
                using (Lock()) {
                    DataOnReadersImpl -= value;
                    if (DataOnReadersImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.DataOnReaders);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Subscription.ISubscriberListenerEvents.SubscriptionMatched"/>
        public event SubscriptionMatchedEventHandler SubscriptionMatched
        {
            add {
                using (Lock()) {
                    SubscriptionMatchedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.SubscriptionMatched);
                }
            }

            remove {
                using (Lock()) {
                    SubscriptionMatchedImpl -= value;
                    if (SubscriptionMatchedImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.SubscriptionMatched);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Subscription.ISubscriberListenerEvents.DataAvailable"/>
        public event DataAvailableEventHandler DataAvailable
        {
            add {
                using (Lock()) {
                    DataAvailableImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.DataAvailable);
                }
            }

            remove {
                using (Lock()) {
                    DataAvailableImpl -= value;
                    if (DataAvailableImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.DataAvailable);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Subscription.ISubscriberListenerEvents.LivelinessChanged"/>
        public event LivelinessChangedEventHandler LivelinessChanged
        {
            add {
                using (Lock()) {
                    LivelinessChangedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.LivelinessChanged);
                }
            }

            remove {
                using (Lock()) {
                    LivelinessChangedImpl -= value;
                    if (LivelinessChangedImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.LivelinessChanged);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Topics.ITopicListenerEvents.RequestedDeadlineMissed"/>
        public event RequestedDeadlineMissedEventHandler RequestedDeadlineMissed
        {
            add {
                using (Lock()) {
                    RequestedDeadlineMissedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.RequestedDeadlineMissed);
                }
            }

            remove {
                using (Lock()) {
                    RequestedDeadlineMissedImpl -= value;
                    if (RequestedDeadlineMissedImpl == null) {
                        listenerManager.RemoveStatus(
                                Native,
                                StatusMask.RequestedDeadlineMissed);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Subscription.ISubscriberListenerEvents.RequestedIncompatibleQos"/>
        public event RequestedIncompatibleQosEventHandler RequestedIncompatibleQos
        {
            add {
                using (Lock()) {
                    RequestedIncompatibleQosImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.RequestedIncompatibleQos);
                }
            }

            remove {
                using (Lock()) {
                    RequestedIncompatibleQosImpl -= value;
                    if (RequestedIncompatibleQosImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.RequestedIncompatibleQos);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Subscription.ISubscriberListenerEvents.SampleLost"/>
        public event SampleLostEventHandler SampleLost
        {
            add {
                using (Lock()) {
                    SampleLostImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.SampleLost);
                }
            }

            remove {
                using (Lock()) {
                    SampleLostImpl -= value;
                    // The null check sees the delegate after the removal, so the bit is cleared in
                    // the same locked step as the last handler leaves.
                    if (SampleLostImpl == null) {
                        listenerManager.RemoveStatus(Native, StatusMask.SampleLost);
                    }
                }
            }
        }

        /// <inheritdoc cref="Omg.Dds.Subscription.ISubscriberListenerEvents.SampleRejected"/>
        public event SampleRejectedEventHandler SampleRejected
        {
            add {
                using (Lock()) {
                    SampleRejectedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.SampleRejected);
                }
            }

            remove {
                using (Lock()) {
                    SampleRejectedImpl -= value;
                    if (SampleRejectedImpl == null) {
                        // This is the last of the event pairs; ResetEvents must list any new pair
                        // too, or its delegate survives a reset.
                        listenerManager.RemoveStatus(Native, StatusMask.SampleRejected);
                    }
                }
            }
        }

        internal void InvokeInvalidLocalIdentityAdvanceNotice(
            InvalidLocalIdentityAdvanceNoticeStatus status)
        {
            // The ?. operator reads the delegate once, so a handler removed on another thread just
            // before the call cannot cause a null dereference. With no handlers the call does
            // nothing. Handlers run synchronously on the caller's thread in subscription order,
            // and an exception from one stops the rest and reaches the caller.
            InvalidLocalIdentityAdvanceNoticeImpl?.Invoke(this, status);
        }

        internal void InvokeInconsistentTopic(IAnyTopic topic, InconsistentTopicStatus status)
        {
            // The sender passed to handlers is the topic, not this participant.
            InconsistentTopicImpl?.Invoke(topic, status);
        }

        internal void InvokeLivelinessLost(
                AnyDataWriter writer,
                LivelinessLostStatus status)
        {
            // Writer-level statuses pass the AnyDataWriter that raised them as the first argument.
            LivelinessLostImpl?.Invoke(writer, status);
        }

        internal void InvokeOfferedIncompatibleQos(AnyDataWriter writer, OfferedIncompatibleQosStatus status)
        {
            OfferedIncompatibleQosImpl?.Invoke(writer, status);
        }

        internal void InvokeOfferedDeadlineMissed(AnyDataWriter writer, OfferedDeadlineMissedStatus status)
        {
            OfferedDeadlineMissedImpl?.Invoke(writer, status);
        }

        internal void InvokePublicationMatched(AnyDataWriter writer, PublicationMatchedStatus status)
        {
            PublicationMatchedImpl?.Invoke(writer, status);
        }

        internal void InvokeReliableReaderActivityChanged(AnyDataWriter writer, ReliableReaderActivityChangedStatus status)
        {
            ReliableReaderActivityChangedImpl?.Invoke(writer, status);
        }

        internal void InvokeReliableWriterCacheChanged(AnyDataWriter writer, ReliableWriterCacheChangedStatus status)
        {
            ReliableWriterCacheChangedImpl?.Invoke(writer, status);
        }

        internal void InvokeServiceRequestAccepted(
                AnyDataWriter writer,
                ServiceRequestAcceptedStatus status)
        {
            ServiceRequestAcceptedImpl?.Invoke(writer, status);
        }

        internal void InvokeApplicationAcknowledgementReceived(
                AnyDataWriter writer,
                AcknowledgmentInfo info)
        {
            // Passes the acknowledgment info object in place of a status structure.
            ApplicationAcknowledgementReceivedImpl?.Invoke(writer, info);
        }

        internal void InvokeInstanceReplaced(AnyDataWriter writer, InstanceHandle handle)
        {
            // Passes the replaced instance's handle in place of a status structure.
            InstanceReplacedImpl?.Invoke(writer, handle);
        }

        internal void InvokeSampleRemoved(AnyDataWriter writer, Cookie cookie)
        {
            // Passes the cookie in place of a status structure.
            SampleRemovedImpl?.Invoke(writer, cookie);
        }

        internal void InvokeDataOnReaders(Subscriber subscriber)
        {
            // Only the subscriber is passed; there is no status argument.
            DataOnReadersImpl?.Invoke(subscriber);
        }

        internal void InvokeSubscriptionMatched(AnyDataReader reader, SubscriptionMatchedStatus status)
        {
            SubscriptionMatchedImpl?.Invoke(reader, status);
        }

        internal void InvokeDataAvailable(AnyDataReader reader)
        {
            // Only the reader is passed; there is no status argument.
            DataAvailableImpl?.Invoke(reader);
        }

        internal void InvokeLivelinessChanged(AnyDataReader reader, LivelinessChangedStatus status)
        {
            // Reader-level statuses pass the AnyDataReader that raised them as the first argument.
            LivelinessChangedImpl?.Invoke(reader, status);
        }

        internal void InvokeRequestedDeadlineMissed(AnyDataReader reader, RequestedDeadlineMissedStatus status)
        {
            RequestedDeadlineMissedImpl?.Invoke(reader, status);
        }

        internal void InvokeRequestedIncompatibleQos(AnyDataReader reader, RequestedIncompatibleQosStatus status)
        {
            RequestedIncompatibleQosImpl?.Invoke(reader, status);
        }

        internal void InvokeSampleLost(AnyDataReader reader, SampleLostStatus status)
        {
            SampleLostImpl?.Invoke(reader, status);
        }

        internal void InvokeSampleRejected(AnyDataReader reader, SampleRejectedStatus status)
        {
            // Same reader-first shape as the other reader-level invokers, with the rejected-sample
            // status as the second argument.
            SampleRejectedImpl?.Invoke(reader, status);
        }

        /// <summary>
        /// One default-constructed property, shared by every RegisterType call that does not supply
        /// its own. Being static, it exists before any participant is built.
        /// </summary>
        private static readonly TypeSerializationProperty defaultSerializationProperty =
                new TypeSerializationProperty();
    }
}
