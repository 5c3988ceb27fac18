/*
 * Connects a native factory-plugin function table to a managed IFactoryPlugin. The constructor
 * turns each private callback into a function pointer and stores it in nativePlugin. When native
 * code calls one of those slots, the callback does four things: it maps native handles to managed
 * entities through NativeEntity lookups, builds managed QoS or filter objects from the native
 * structs and strings, forwards to the plugin, and returns the native pointer of the entity the
 * plugin produced. Every callback catches all exceptions and logs them with the XML element it was
 * handling. It then returns IntPtr.Zero or DDS_RETCODE_ERROR, so no managed exception reaches the
 * native caller.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.NativeInterface.Config;

namespace Renlarex.Dds.NativeInterface.Domain
{
    internal class FactoryPluginForwarder
    {
        /// <summary>
        /// Function table handed to native code. The constructor fills it in place, slot by slot,
        /// and it holds nothing but pointers derived from the delegate fields below, so it is valid
        /// only while this forwarder object stays reachable.
        /// </summary>
        internal DDS_FactoryPluginSupport nativePlugin;
        /// <summary>
        /// Receives every forwarded call. It is not checked for null here; a null plugin makes each
        /// callback throw, log and return its failure value.
        /// </summary>
        private readonly IFactoryPlugin factoryPlugin;
        // Hold on to a reference to the delegates so the GC doesn't collect them.

        private readonly CreateParticipantFunction createParticipantDelegate;
        private readonly DeleteParticipantFunction deleteParticipantDelegate;

        private readonly CreatePublisherFunction createPublisherDelegate;
        private readonly GetImplicitPublisherFunction getImplicitPublisherDelegate;

        private readonly CreateSubscriberFunction createSubscriberDelegate;
        private readonly GetImplicitSubscriberFunction getImplicitSubscriberDelegate;

        private readonly CreateTopicFunction createTopicDelegate;
        private readonly CreateContentFilteredTopicFunction createContentFilteredTopicDelegate;

        private readonly CreateDataWriterFunction createDataWriterDelegate;
        private readonly CreateDataReaderFunction createDataReaderDelegate;

        /// <summary>
        /// Each delegate is stored in a field before its pointer is taken, so the field, not a
        /// temporary, is what the pointer depends on. Ten slots get pointers, and the two
        /// type-support slots are set to zero.
        /// </summary>
        internal FactoryPluginForwarder(IFactoryPlugin factoryPlugin)
        {
            this.factoryPlugin = factoryPlugin;

            createParticipantDelegate = CreateParticipant;
            deleteParticipantDelegate = DeleteParticipant;

            createPublisherDelegate = CreatePublisher;
            getImplicitPublisherDelegate = GetImplicitPublisher;

            createSubscriberDelegate = CreateSubscriber;
            getImplicitSubscriberDelegate = GetImplicitSubscriber;

            createTopicDelegate = CreateTopic;
            createContentFilteredTopicDelegate = CreateContentFilteredTopic;

            createDataWriterDelegate = CreateDataWriter;
            createDataReaderDelegate = CreateDataReader;

            nativePlugin.createParticipant = Marshal.GetFunctionPointerForDelegate(createParticipantDelegate);
            nativePlugin.deleteParticipant = Marshal.GetFunctionPointerForDelegate(deleteParticipantDelegate);

            nativePlugin.createPublisher = Marshal.GetFunctionPointerForDelegate(createPublisherDelegate);
            nativePlugin.getImplicitPublisher =
                Marshal.GetFunctionPointerForDelegate(getImplicitPublisherDelegate);

            nativePlugin.createSubscriber = Marshal.GetFunctionPointerForDelegate(createSubscriberDelegate);
            nativePlugin.getImplicitSubscriber =
                Marshal.GetFunctionPointerForDelegate(getImplicitSubscriberDelegate);

            nativePlugin.createTopic = Marshal.GetFunctionPointerForDelegate(createTopicDelegate);
            nativePlugin.createContentFilteredTopic =
                Marshal.GetFunctionPointerForDelegate(createContentFilteredTopicDelegate);

            nativePlugin.createWriter = Marshal.GetFunctionPointerForDelegate(createDataWriterDelegate);
            nativePlugin.createReader = Marshal.GetFunctionPointerForDelegate(createDataReaderDelegate);

            // These two slots are explicitly set to null pointers, so no managed callback is
            // offered for them.
            nativePlugin.createUserProxyTypeSupport = IntPtr.Zero;
            nativePlugin.createDynamicDataProxyTypeSupport = IntPtr.Zero;
        }

        /// <summary>
        /// Uses throwIfMissing: false, so an unmapped native pointer does not throw at lookup.
        /// Whatever the lookup returns is passed on to the plugin unchecked, and failures show up
        /// later inside the plugin call.
        /// </summary>
        private DomainParticipant GetParticipant(IntPtr native) =>
            NativeEntity.GetManagedEntity<DomainParticipant>(native, throwIfMissing: false);

        /// <summary>
        /// Every delegate type in this class uses Cdecl, and its parameter list must match the
        /// native slot exactly, including the ref struct QoS parameters. The listenerInfo and
        /// nativeMask arguments are accepted but none of the callbacks use them.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreateParticipantFunction(
            int domainId,
            ref DDS_DomainParticipantQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreatePublisherFunction(
            IntPtr participant,
            ref DDS_PublisherQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask);

        /// <summary>
        /// Copies the native participant QoS into a managed DomainParticipantQos, lets the plugin
        /// create the participant, and returns the new participant's native handle. If the plugin
        /// returns null, dereferencing Native throws, and the catch turns that into IntPtr.Zero.
        /// </summary>
        private IntPtr CreateParticipant(int domainId, ref DDS_DomainParticipantQos nativeQos,
            IntPtr listenerInfo, uint nativeMask)
        {
            try
            {
                var qos = new DomainParticipantQos(ref nativeQos);
                var participant = factoryPlugin.CreateParticipant(domainId, qos);

                // The pointer returned is the handle owned by the managed participant, so native
                // code receives an entity that the managed side already tracks.
                return participant.Native.Handle.Ptr;
            }
            catch (Exception e)
            {
                // The log message names the XML element, so failures can be traced back to the
                // configuration entry being created.
                Log.Error(e, "error creating XML <domain_participant>");
                return IntPtr.Zero;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate DDS_ReturnCode_t DeleteParticipantFunction(IntPtr participant);

        /// <summary>
        /// Unlike the create callbacks, this one reports status as a return code: DDS_RETCODE_OK
        /// when the plugin call completes, DDS_RETCODE_ERROR for any exception, including a failed
        /// participant lookup.
        /// </summary>
        private DDS_ReturnCode_t DeleteParticipant(IntPtr nativeParticipant)
        {
            try
            {
                var participant = GetParticipant(nativeParticipant);
                factoryPlugin.DeleteParticipant(participant);
                return DDS_ReturnCode_t.DDS_RETCODE_OK;
            }
            catch (Exception e)
            {
                Log.Error(e, "error deleting XML <domain_participant>");
                return DDS_ReturnCode_t.DDS_RETCODE_ERROR;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr GetImplicitPublisherFunction(IntPtr participant);

        /// <summary>
        /// For example, native code passing participant pointer P and a publisher QoS gets back the
        /// handle of whatever publisher the plugin creates for the managed participant mapped from
        /// P. If the lookup, the QoS conversion or the plugin call throws, it gets IntPtr.Zero.
        /// </summary>
        private IntPtr CreatePublisher(
            IntPtr nativeParticipant,
            ref DDS_PublisherQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask)
        {
            try
            {
                var participant = GetParticipant(nativeParticipant);
                var qos = new PublisherQos(ref nativeQos);
                var publisher = factoryPlugin.CreatePublisher(participant, qos);

                return publisher.Native.Handle.Ptr;
            }
            catch (Exception e)
            {
                Log.Error(e, "error creating XML <publisher>");
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Takes no QoS. It only asks the plugin for the participant's implicit publisher and
        /// returns that publisher's native handle, or IntPtr.Zero on any failure.
        /// </summary>
        private IntPtr GetImplicitPublisher(IntPtr participant)
        {
            try
            {
                var managedEntity = GetParticipant(participant);
                var publisher = factoryPlugin.GetImplicitPublisher(managedEntity);
                return publisher.Native.Handle.Ptr;
            }
            catch (Exception e)
            {
                Log.Error(e, "error getting implicit publisher for XML <domain_participant>");
                return IntPtr.Zero;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreateSubscriberFunction(
            IntPtr participant,
            ref DDS_SubscriberQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask);

        /// <summary>
        /// This is the subscriber counterpart of CreatePublisher, with the same lookup, QoS
        /// conversion and error handling.
        /// </summary>
        private IntPtr CreateSubscriber(
            IntPtr nativeParticipant,
            ref DDS_SubscriberQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask)
        {
            try
            {
                var participant = GetParticipant(nativeParticipant);
                var qos = new SubscriberQos(ref nativeQos);
                var subscriber = factoryPlugin.CreateSubscriber(participant, qos);

                return subscriber.Native.Handle.Ptr;
            }
            catch (Exception e)
            {
                Log.Error(e, "error creating XML <subscriber>");
                return IntPtr.Zero;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr GetImplicitSubscriberFunction(IntPtr participant);

        /// <summary>
        /// Mirrors GetImplicitPublisher for subscribers. A null result from the plugin throws on
        /// dereference and yields IntPtr.Zero.
        /// </summary>
        private IntPtr GetImplicitSubscriber(IntPtr nativeParticipant)
        {
            try
            {
                var participant = GetParticipant(nativeParticipant);
                var subscriber = factoryPlugin.GetImplicitSubscriber(participant);
                return subscriber.Native.Handle.Ptr;
            }
            catch (Exception e)
            {
                Log.Error(e, "error getting implicit subscriber for XML <domain_participant>");
                return IntPtr.Zero;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreateTopicFunction(
            IntPtr participant,
            IntPtr topicName,
            IntPtr typeName,
            ref DDS_TopicQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask);

        /// <summary>
        /// Only the participant and the two names reach the plugin. The native topic QoS, listener
        /// and mask are received but not forwarded, so QoS from the XML topic is not applied
        /// through this path.
        /// </summary>
        private IntPtr CreateTopic(
            IntPtr nativeParticipant,
            IntPtr topicName,
            IntPtr typeName,
            ref DDS_TopicQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask)
        {
            try
            {
                var participant = GetParticipant(nativeParticipant);
                // Both names are native C strings converted with StringHelper.FromNative before
                // use, because the plugin API takes managed strings.
                string resolvedTopicName = StringHelper.FromNative(topicName);
                string resolvedTypeName = StringHelper.FromNative(typeName);
                var topic = factoryPlugin.CreateTopic(participant, resolvedTopicName, resolvedTypeName);

                // Reaching the native handle needs the internal topic interface. If the plugin
                // returns a topic that does not implement IAnyTopicInternal, the cast throws and
                // the caller gets IntPtr.Zero.
                return ((IAnyTopicInternal)topic).Native.Handle.Ptr;
            }
            catch (Exception e)
            {
                Log.Error(e, "error creating XML <topic>");
                return IntPtr.Zero;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreateContentFilteredTopicFunction(
            IntPtr participant,
            IntPtr name,
            IntPtr relatedTopic,
            IntPtr filterExpression,
            ref DDS_StringSeq filterParameters,
            IntPtr filterName);

        /// <summary>
        /// Builds a Filter from three native strings and the native parameter sequence, resolves
        /// the related topic from its native pointer, and passes everything with the participant to
        /// the plugin. No QoS, listener or mask is part of this signature.
        /// </summary>
        private IntPtr CreateContentFilteredTopic(
            IntPtr participant,
            IntPtr name,
            IntPtr relatedTopic,
            IntPtr filterExpression,
            ref DDS_StringSeq filterParameters,
            IntPtr filterName)
        {
            try
            {
                var managedParticipant = GetParticipant(participant);

                string resolvedName = StringHelper.FromNative(name);

                // Looked up as IAnyTopic rather than a concrete topic type, so the plugin receives
                // whatever managed topic object is registered for that pointer.
                var managedRelatedTopic =
                    NativeEntity.GetManagedEntity<IAnyTopic>(relatedTopic, throwIfMissing: false);

                // The parameters are converted from the native DDS_StringSeq with
                // CStringSeq.FromNative, which reads the sequence passed by ref.
                var filter = new Filter(
                    expression: StringHelper.FromNative(filterExpression),
                    parameters: CStringSeq.FromNative(ref filterParameters),
                    name: StringHelper.FromNative(filterName));

                var contentFilteredTopic = factoryPlugin.CreateContentFilteredTopic(
                    managedParticipant,
                    resolvedName,
                    managedRelatedTopic,
                    filter);

                // Unlike the other callbacks, this one returns the topic-description form of the
                // native entity instead of Handle.Ptr. That is the pointer type CreateDataReader
                // later receives as its topic description.
                return contentFilteredTopic.Native.AsTopicDescription;
            }
            catch (Exception e)
            {
                Log.Error(e, "error creating XML <content_filter>");
                return IntPtr.Zero;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreateDataWriterFunction(
            IntPtr publisher,
            IntPtr topic,
            ref DDS_DataWriterQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask);

        /// <summary>
        /// Both the publisher and the topic are looked up directly with non-throwing lookups. The
        /// topic is resolved as IAnyTopic, so only topic pointers, not content-filtered
        /// descriptions, are expected here.
        /// </summary>
        private IntPtr CreateDataWriter(
            IntPtr nativePublisher,
            IntPtr nativeTopic,
            ref DDS_DataWriterQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask)
        {
            try
            {
                var publisher = NativeEntity.GetManagedEntity<Publisher>(
                    nativePublisher,
                    throwIfMissing: false);
                var topic = NativeEntity.GetManagedEntity<IAnyTopic>(
                    nativeTopic,
                    throwIfMissing: false);
                var qos = new DataWriterQos(ref nativeQos);

                var dataWriter = factoryPlugin.CreateDataWriter(publisher, topic, qos);

                return dataWriter.Native.Handle.Ptr;
            }
            catch (Exception e)
            {
                Log.Error(e, "error creating XML <data_writer>");
                return IntPtr.Zero;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreateDataReaderFunction(
            IntPtr subscriber,
            IntPtr topicDescription,
            ref DDS_DataReaderQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask);

        /// <summary>
        /// The subscriber is resolved with NativeEntity, but the topic description goes through
        /// TopicDescription.GetManagedEntity. That lookup handles the description pointers produced
        /// by CreateContentFilteredTopic as well as plain topic descriptions passed by the native
        /// caller.
        /// </summary>
        private IntPtr CreateDataReader(
            IntPtr nativeSubscriber,
            IntPtr nativeTopicDesc,
            ref DDS_DataReaderQos nativeQos,
            IntPtr listenerInfo,
            uint nativeMask)
        {
            try
            {
                var subscriber =
                    NativeEntity.GetManagedEntity<Subscriber>(nativeSubscriber, throwIfMissing: false);
                var topicDescription = TopicDescription.GetManagedEntity(nativeTopicDesc);
                var qos = new DataReaderQos(ref nativeQos);
                var dataReader = factoryPlugin.CreateDataReader(subscriber, topicDescription, qos);

                return dataReader.Native.Handle.Ptr;
            }
            catch (Exception e)
            {
                // As with every callback here, the exception is logged and IntPtr.Zero tells the
                // native caller that reader creation failed.
                Log.Error(e, "error creating XML <data_reader>");
                return IntPtr.Zero;
            }
        }
    }
}
