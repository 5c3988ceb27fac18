/*
 * Wraps a native topic and forwards its inconsistent-topic callback to the managed topic.
 * NativeTopic either creates the native topic from a name, type name and QoS, or adopts an
 * existing native pointer. Both paths register the managed topic under the native entity and under
 * its topic-description view, then hand the pointer to a DDS_Topic whose deleter is
 * TryDeleteNative. Deletion unregisters the description, destroys the entity through the
 * participant, and re-registers the description if that fails. SetListener installs the one static
 * TopicListenerForwarder, whose callback finds the managed topic from the native pointer and
 * invokes its handler, logging any exception.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;
using Renlarex.NativeInterface.Config;
using Renlarex.Utility;

#nullable enable

namespace Renlarex.Dds.NativeInterface.Topics
{
    internal sealed class NativeTopic : NativeEntity, IListenerHolder
    {
        /// <summary>
        /// Static and shared by every NativeTopic: one native listener struct serves all topics
        /// because the callback finds its topic from the native pointer. The static field keeps the
        /// forwarder's delegates reachable.
        /// </summary>
        private static readonly TopicListenerForwarder listenerForwarder = new TopicListenerForwarder();
        /// <summary>
        /// Kept for TryDeleteNative, which deletes through this participant. managedTopic is kept
        /// so that a failed delete can restore the description mapping.
        /// </summary>
        private readonly NativeDomainParticipant participant;
        private readonly Object managedTopic;

        public NativeTopic(NativeDomainParticipant participant,
                           String topicName,
                           String typeName,
                           [AllowNull] TopicQos qos,
                           Object managedTopic )
        {
            this.participant = participant;
            this.managedTopic = managedTopic;
            using (CString nativeName = topicName)
            using (CString nativeTypeName = typeName)
            {
                // A null qos falls back to the participant's default topic QoS, so qos is not null
                // when ToNative runs.
                if (qos == null)
                {
                    qos = participant.DefaultTopicQos;
                }
                qos.ToNative(out DDS_TopicQos nativeQos);

                // Created with no listener and an empty status mask; SetListener attaches the
                // shared forwarder afterwards.
                var nativeTopic = DDS_DomainParticipantExt.create_topic(
                        participant.Handle,
                        nativeName,
                        nativeTypeName,
                        nativeQos,
                        IntPtr.Zero, // listener
                        0u); // status mask
                // The native QoS is finalized before nativeTopic is checked, so its release does
                // not depend on the creation result.
                ReturnCode.CheckResult(DDS_TopicQos.finalize(ref nativeQos));
                ReturnCode.CheckResult(nativeTopic);

                // Both registrations and the handle construction sit inside the try, so a failure
                // in any of them deletes the native topic through TryDeleteNative before
                // rethrowing.
                try
                {
                    // Store the reference to the managed Topic once we know native topic
                    // creation was successful
                    NativeEntity.SetManagedEntity(nativeTopic, managedTopic);
                    TopicDescription.StoreManagedEntity(GetTopicDescription(nativeTopic), managedTopic);

                    Handle = new DDS_Topic(nativeTopic, ptr => TryDeleteNative(ptr).IsOk());
                    // Check Handle to see if we successfully got one.
                    ReturnCode.CheckResult(Handle);
                    // Successfully created the native topic. Transfer ownership to the
                    // DDS_Topic
                    GC.SuppressFinalize(Handle);
                }
                catch (Exception)
                {
                    TryDeleteNative(nativeTopic);
                    throw;
                }
            }
        }

        /// <summary>
        /// Wraps an existing native topic pointer instead of creating one; registration and handle
        /// setup match the other constructor.
        /// </summary>
        public NativeTopic(NativeDomainParticipant participant,
                           IntPtr nativeTopic,
                           Object managedTopic)
        {
            this.participant = participant;
            this.managedTopic = managedTopic;
            // Store the reference to the managed Topic
            NativeEntity.SetManagedEntity(nativeTopic, managedTopic);
            TopicDescription.StoreManagedEntity(GetTopicDescription(nativeTopic), managedTopic);

            Handle = new DDS_Topic(nativeTopic, ptr => TryDeleteNative(ptr).IsOk());
            // Check Handle to see if we successfully got one.
            ReturnCode.CheckResult(Handle);
            // Successfully created the native topic. Transfer ownership to the
            // DDS_Topic
            GC.SuppressFinalize(Handle);
        }

        /// <summary>
        /// The description mapping is released before destruction because the description belongs
        /// to the topic being deleted. If delete_topic returns an error, the native topic still
        /// exists, so the managed topic is stored under its description again and the error is
        /// returned for the caller to check.
        /// </summary>
        private DDS_ReturnCode_t TryDeleteNative(IntPtr nativeTopic)
        {
            var topicDescription = GetTopicDescription(nativeTopic);
            // A zero description pointer has no mapping to release.
            if (topicDescription != IntPtr.Zero)
            {
                TopicDescription.ReleaseManagedEntity(topicDescription);
            }
            var error = NativeEntity.TryDestroyEntity(
                nativeTopic,
                ptr => DDS_DomainParticipant.delete_topic(participant.Handle, ptr));
            if (!error.IsOk())
            {
                TopicDescription.StoreManagedEntity(topicDescription, managedTopic);
            }
            return error;
        }

        /// <summary>
        /// The getter initializes a native QoS, fills it from the topic, builds TopicQos from it,
        /// and finalizes it in finally whether or not get_qos succeeds. The setter finalizes the
        /// converted QoS before checking set_qos's result, so a failed set still releases it.
        /// </summary>
        internal TopicQos Qos
        {
            get
            {
                DDS_TopicQos.initialize(out DDS_TopicQos qos);
                try
                {
                    ReturnCode.CheckResult(DDS_Topic.get_qos(Handle, ref qos));
                    return new TopicQos(ref qos);
                }
                finally
                {
                    DDS_TopicQos.finalize(ref qos);
                }
            }
            set
            {
                value.ToNative(out DDS_TopicQos qos);
                var error = DDS_Topic.set_qos(Handle, qos);
                DDS_TopicQos.finalize(ref qos);
                ReturnCode.CheckResult(error);
            }
        }

        public DDS_Topic Handle { get; }

        //! \internal
        internal override IntPtr EntityHandle => this.AsEntity;

        /// <summary>
        /// Topic-description view, read from the wrapper's first field.
        /// </summary>
        internal IntPtr AsTopicDescription => GetTopicDescription(Handle.Ptr);

        /// <summary>
        /// Reads the wrapper's second field; the EntityHandle override returns this value.
        /// </summary>
        internal unsafe IntPtr AsEntity
        {
            get
            {
                // access the struct field of the DDS_TopicWrapperI struct:
                // struct DDS_TopicWrapperI {
                //    DDS_TopicDescription _as_TopicDescription;
                //    DDS_Entity _as_Entity;
                // }
                // and since DDS_Entity is a forward declaration in C, we use the
                // managed version instead:
                // struct DDS_Entity {
                //     void *_data;
                // }
                DDS_TopicWrapperI* wrapper = (DDS_TopicWrapperI*)Handle.Ptr;
                return wrapper->_as_Entity;
            }
        }

        /// <summary>
        /// Uses the same initialize, query, convert and finalize-in-finally sequence as the Qos
        /// getter.
        /// </summary>
        internal InconsistentTopicStatus InconsistentTopicStatus
        {
            get
            {
                DDS_InconsistentTopicStatus.initialize(out DDS_InconsistentTopicStatus status);
                try
                {
                    ReturnCode.CheckResult(DDS_Topic.get_inconsistent_topic_status(Handle, ref status));
                    return new InconsistentTopicStatus(ref status);
                }
                finally
                {
                    DDS_InconsistentTopicStatus.finalize(ref status);
                }
            }
        }

        internal static unsafe IntPtr GetTopicDescription(IntPtr topic)
        {
            // access the struct field of the DDS_TopicWrapperI struct:
            // struct DDS_TopicWrapperI {
            //    DDS_TopicDescription _as_TopicDescription;
            //    DDS_Entity _as_Entity;
            // }
            // and since DDS_TopicDescription is a forward declaration in C, we use the
            // managed version instead:
            // struct DDS_TopicDescription {
            //     void *_data;
            // }
            DDS_TopicWrapperI* wrapper = (DDS_TopicWrapperI*)topic;
            return wrapper->_as_TopicDescription;
        }

        /// <summary>
        /// Passes the shared forwarder's listener struct with the given mask, which selects the
        /// statuses native code reports through it.
        /// </summary>
        public void SetListener(StatusMask statusMask)
        {
            ReturnCode.CheckResult(
                DDS_Topic.set_listenerI(
                    Handle,
                    listenerForwarder.topicListener,
                    (UInt32)statusMask,
                    RENLAREXBool.False));
        }

        /// <summary>
        /// The native topic is deleted only when freeManagedResources is true, while Disposed is
        /// set either way. SetHandleAsInvalid after the delete makes the IsInvalid check fail on a
        /// later call, so a second Dispose does not delete again.
        /// </summary>
        internal override void Dispose(bool freeManagedResources)
        {
            if (freeManagedResources)
            {
                if (!Handle.IsInvalid)
                {
                    ReturnCode.CheckResult(TryDeleteNative(Handle.Ptr));
                    Handle.SetHandleAsInvalid();
                }
            }
            Disposed = true;
        }

        /// <summary>
        /// Sequences resolve native topics through NativeEntity's shared storage, where both
        /// constructors register the managed topic.
        /// </summary>
        internal static NativeReferenceSeq<DDS_TopicSeq, ITopicDescription> CreateSequence()
        {
            return new NativeReferenceSeq<DDS_TopicSeq, ITopicDescription>(NativeEntity.NativeStorage);
        }
    }

    /// <summary>
    /// Holds the native topic listener and the delegate behind its single callback slot. The
    /// readonly field keeps that delegate reachable while topicListener carries its pointer.
    /// </summary>
    internal class TopicListenerForwarder
    {
        internal DDS_TopicListener topicListener;
        private readonly InconsistentTopicCallback inconsistentTopicDelegate;

        internal TopicListenerForwarder()
        {
            inconsistentTopicDelegate = OnInconsistentTopicCallback;
            topicListener.on_inconsistent_topic = Marshal.GetFunctionPointerForDelegate(inconsistentTopicDelegate);
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void InconsistentTopicCallback(
            IntPtr listenerData, IntPtr nativeTopic, ref DDS_InconsistentTopicStatus status);

        /// <summary>
        /// Catches every exception from the lookup and from the topic's handlers, so none unwinds
        /// into the native caller.
        /// </summary>
        private void OnInconsistentTopicCallback(
            IntPtr listenerData, IntPtr nativeTopic, ref DDS_InconsistentTopicStatus status)
        {
            try
            {
                GetTopic(nativeTopic).InvokeInconsistentTopic(new InconsistentTopicStatus(ref status));
            }
            catch (Exception e)
            {
                Log.Error(e, "An exception was thrown");
            }
        }

        /// <summary>
        /// Looks the topic up by its native pointer as IAnyTopicInternal. A null result makes the
        /// caller's invocation throw into its catch block.
        /// </summary>
        private IAnyTopicInternal GetTopic(IntPtr nativeTopic)
        {
            return NativeEntity.GetManagedEntity<IAnyTopicInternal>(nativeTopic, true);
        }
    }
}
