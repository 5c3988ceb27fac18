/*
 * Wraps a native QoS provider handle and passes QoS settings, profile names and type libraries
 * between managed code and the native provider. Most native calls run inside `using (Lock())`,
 * which serializes access per instance. Each QoS getter follows the same steps: split an optional
 * "library::profile" name, initialize a native QoS struct, fill it under the lock, copy it into a
 * managed QoS object, then finalize the native struct in a finally block. The Profile constructor
 * creates and owns a native provider and loads its profiles at once. The IntPtr constructor wraps
 * a provider whose lifetime is managed elsewhere.
 */
using System;
using System.Collections.Generic;

using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;

namespace Renlarex.Dds.NativeInterface.Core {

    internal partial class NativeQosProvider : IDisposable {
        /// <summary>
        /// Builds a native profile policy from the managed Profile and creates a new native
        /// provider from it. If any step after creation fails, the provider is deleted before the
        /// exception is rethrown.
        /// </summary>
        internal NativeQosProvider(Profile profile) {
            Generated.DDS_ProfileQosPolicy qosPolicy;
            // The struct is initialized before the try block, so the finally block below always
            // finalizes an initialized struct.
            Generated.DDS_ProfileQosPolicy.initialize(out qosPolicy);
            try {
                profile.ToNative(ref qosPolicy);
                // The native creation result goes through CheckResult, and the pointer it returns
                // is the one wrapped and, on failure, deleted.
                IntPtr nativePtr = Helpers.ReturnCode.CheckResult(
                    Generated.DDS_QosProvider.@new(qosPolicy));
                try {
                    // The release delegate deletes the native provider, so disposing this handle
                    // frees it; this instance owns the provider.
                    Handle = new Generated.DDS_QosProvider(
                        nativePtr,
                        (ptr) => { Generated.DDS_QosProvider.delete(ptr); return true; });

                    // Load all of the profiles into memory
                    ReloadProfiles();
                } catch {
                    // Construction or profile loading failed, so the provider is deleted here
                    // directly. Handle is null-checked because the handle constructor itself may
                    // have thrown.
                    Generated.DDS_QosProvider.delete(nativePtr);
                    // Marking the handle invalid makes Dispose skip Handle.Dispose, so the release
                    // delegate never deletes the same pointer a second time.
                    Handle?.SetHandleAsInvalid();
                    throw;
                }
            } finally {
                // Runs on success and on failure, so the temporary native policy struct is always
                // released.
                Generated.DDS_ProfileQosPolicy.finalize(ref qosPolicy);
            }

        }

        /// <summary>
        /// Wraps an existing native provider with a release delegate that deletes nothing, so
        /// disposing this instance leaves the native object alive for its real owner.
        /// </summary>
        private protected NativeQosProvider(IntPtr nativeProvider) {
            Handle = new Generated.DDS_QosProvider(
               nativeProvider,
               (_) => true);

            // The wrapped handle is validated at once, so a bad pointer fails here rather than on
            // a later call.
            Helpers.ReturnCode.CheckResult(Handle);
        }

        /// <summary>
        /// The finalizer routes to Dispose(false), which still releases a valid handle if Dispose
        /// was never called.
        /// </summary>
        ~NativeQosProvider() => Dispose(false);

        #region Profile processing

        /// <summary>
        /// Reads or replaces the profile policy the native provider was configured with.
        /// </summary>
        internal Profile ProviderParams {
            get {
                Generated.DDS_ProfileQosPolicy qosPolicy;
                Generated.DDS_ProfileQosPolicy.initialize(out qosPolicy);
                try {
                    using (Lock()) {
                        Generated.DDS_QosProvider.get_profile_qos(Handle, ref qosPolicy);
                        // The managed Profile is built inside the try block, before the finally
                        // block finalizes the native struct it reads from.
                        return new Profile(ref qosPolicy);
                    }
                }
                finally {
                    Generated.DDS_ProfileQosPolicy.finalize(ref qosPolicy);
                }
            }

            set {
                Generated.DDS_ProfileQosPolicy qosPolicy;
                Generated.DDS_ProfileQosPolicy.initialize(out qosPolicy);
                try {
                    // The managed-to-native conversion happens outside the lock; only the native
                    // set call is serialized.
                    value.ToNative(ref qosPolicy);
                    using (Lock()) {
                        Generated.DDS_QosProvider.set_profile_qos(Handle, qosPolicy);
                    }
                }
                finally {
                    Generated.DDS_ProfileQosPolicy.finalize(ref qosPolicy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the provider's default QoS library name through the native getter and
        /// setter.
        /// </summary>
        internal String DefaultLibrary {
            get {
                using (Lock()) {
                    return Helpers.StringHelper.FromNative(
                        Generated.DDS_QosProvider.get_default_library(Handle));
                }
            }
            set {
                using (Lock()) {
                    // The string is converted to a native CString for the call and disposed as
                    // soon as the call returns.
                    using (Helpers.CString libCString = value) {
                        Helpers.ReturnCode.CheckResult(
                            Generated.DDS_QosProvider.set_default_library(Handle, libCString));
                    }
                }
            }
        }

        /// <summary>
        /// Default profile name. Unlike DefaultLibrary, the getter checks for a null native pointer
        /// and returns null in that case.
        /// </summary>
        internal String DefaultProfile {
            get {
                using (Lock()) {
                    var ptr = Generated.DDS_QosProvider.get_default_profile(Handle);
                    if (ptr == IntPtr.Zero) {
                        return null;
                    }
                    return Helpers.StringHelper.FromNative(ptr);
                }
            }
            set {
                using (Lock()) {
                    (string qosLibrary, string qosProfile) = SplitProfile(value);
                    using (Helpers.CString qosLibCString = qosLibrary) {
                        using (Helpers.CString qosProfCString = qosProfile) {
                            Helpers.ReturnCode.CheckResult(
                                Generated.DDS_QosProvider.set_default_profile(Handle, qosLibCString, qosProfCString));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only name of the library that holds the current default profile.
        /// </summary>
        internal String DefaultProfileLibrary {
            get {
                using (Lock()) {
                    return Helpers.StringHelper.FromNative(
                        Generated.DDS_QosProvider.get_default_profile_library(Handle));
                }
            }
        }

        /// <summary>
        /// Lists the names of all loaded QoS libraries.
        /// </summary>
        internal IEnumerable<string> GetQosProfileLibraries() {
            using (Lock()) {
                using (var sequence = Helpers.CStringSeq.CreateEmpty()) {
                    Helpers.ReturnCode.CheckResult(
                        Generated.DDS_QosProvider.get_qos_profile_libraries(Handle, ref sequence.Native));
                    // ToList is taken before the using block disposes the native sequence, so the
                    // caller never holds native memory.
                    return sequence.ToList();
                }
            }
        }

        /// <summary>
        /// Lists the profile names in one library, using the same conversion-before-disposal order
        /// as GetQosProfileLibraries.
        /// </summary>
        internal IEnumerable<string> GetQosProfiles(string libraryName) {
            using (Lock()) {
                using (Helpers.CString libCString = libraryName) {
                    using (var sequence = Helpers.CStringSeq.CreateEmpty()) {
                        Helpers.ReturnCode.CheckResult(
                            Generated.DDS_QosProvider.get_qos_profiles(Handle, ref sequence.Native, libCString));
                        return sequence.ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Resolves participant QoS from a "library::profile" name. A null profile sends null
        /// library and profile names to the native lookup.
        /// </summary>
        internal Dds.Domain.DomainParticipantQos GetParticipantQos(string profile) {
            string qosLibrary = null;
            string qosProfile = null;
            if (profile != null) {
                (qosLibrary, qosProfile) = SplitProfile(profile);
            }

            Generated.DDS_DomainParticipantQos qos;
            Generated.DDS_DomainParticipantQos.initialize(out qos);
            try {
                using (Lock()) {
                    using (Helpers.CString qosLibCString = qosLibrary) {
                        using (Helpers.CString qosProfCString = qosProfile) {
                            Helpers.ReturnCode.CheckResult(
                                Generated.DDS_QosProvider.get_participant_qos_from_profile(
                                    Handle,
                                    ref qos,
                                    qosLibCString,
                                    qosProfCString));
                            // The managed QoS is created from the native struct before the finally
                            // block finalizes it.
                            return new Dds.Domain.DomainParticipantQos(ref qos);
                        }
                    }
                }
            } finally {
                Generated.DDS_DomainParticipantQos.finalize(ref qos);
            }
        }

        /// <summary>
        /// Like GetParticipantQos, but the topic name is also passed to the native lookup.
        /// </summary>
        internal Dds.Topics.TopicQos GetTopicQos(string profile, string topicName) {
            string qosLibrary = null;
            string qosProfile = null;
            if (profile != null) {
                (qosLibrary, qosProfile) = SplitProfile(profile);
            }

            Generated.DDS_TopicQos qos;
            Generated.DDS_TopicQos.initialize(out qos);
            try {
                using (Lock()) {
                    using (Helpers.CString qosLibCString = qosLibrary) {
                        using (Helpers.CString qosProfCString = qosProfile) {
                            using (Helpers.CString topicCString = topicName) {
                                Helpers.ReturnCode.CheckResult(
                                    Generated.DDS_QosProvider.get_topic_qos_from_profile(
                                        Handle,
                                        ref qos,
                                        qosLibCString,
                                        qosProfCString,
                                        topicCString));
                                // The copy into TopicQos must happen here, because the native
                                // struct is finalized right after the return.
                                return new Dds.Topics.TopicQos(ref qos);
                            }
                        }
                    }
                }
            }
            finally {
                Generated.DDS_TopicQos.finalize(ref qos);
            }
        }

        /// <summary>
        /// Publisher QoS lookup; uses the same split, initialize, lock, copy and finalize steps as
        /// GetParticipantQos.
        /// </summary>
        internal Dds.Publication.PublisherQos GetPublisherQos(string profile) {
            string qosLibrary = null;
            string qosProfile = null;
            if (profile != null) {
                (qosLibrary, qosProfile) = SplitProfile(profile);
            }

            Generated.DDS_PublisherQos qos;
            Generated.DDS_PublisherQos.initialize(out qos);
            try {
                using (Lock()) {
                    using (Helpers.CString qosLibCString = qosLibrary) {
                        using (Helpers.CString qosProfCString = qosProfile) {
                            Helpers.ReturnCode.CheckResult(
                                Generated.DDS_QosProvider.get_publisher_qos_from_profile(
                                    Handle,
                                    ref qos,
                                    qosLibCString,
                                    qosProfCString));
                            return new Dds.Publication.PublisherQos(ref qos);
                        }
                    }
                }
            } finally {
                Generated.DDS_PublisherQos.finalize(ref qos);
            }
        }

        /// <summary>
        /// Subscriber QoS lookup; uses the same steps as GetPublisherQos.
        /// </summary>
        internal Dds.Subscription.SubscriberQos GetSubscriberQos(string profile) {
            string qosLibrary = null;
            string qosProfile = null;
            if (profile != null) {
                (qosLibrary, qosProfile) = SplitProfile(profile);
            }

            Generated.DDS_SubscriberQos qos;
            Generated.DDS_SubscriberQos.initialize(out qos);
            try {
                using (Lock()) {
                    using (Helpers.CString qosLibCString = qosLibrary) {
                        using (Helpers.CString qosProfCString = qosProfile) {
                            Helpers.ReturnCode.CheckResult(
                                Generated.DDS_QosProvider.get_subscriber_qos_from_profile(
                                    Handle,
                                    ref qos,
                                    qosLibCString,
                                    qosProfCString));
                            return new Dds.Subscription.SubscriberQos(ref qos);
                        }
                    }
                }
            } finally {
                Generated.DDS_SubscriberQos.finalize(ref qos);
            }
        }

        /// <summary>
        /// DataWriter QoS lookup, which also passes the topic name along with the library and
        /// profile.
        /// </summary>
        internal Dds.Publication.DataWriterQos GetDataWriterQos(string profile, string topicName) {
            string qosLibrary = null;
            string qosProfile = null;
            if (profile != null) {
                (qosLibrary, qosProfile) = SplitProfile(profile);
            }

            Generated.DDS_DataWriterQos qos;
            Generated.DDS_DataWriterQos.initialize(out qos);
            try {
                using (Lock()) {
                    using (Helpers.CString qosLibCString = qosLibrary) {
                        using (Helpers.CString qosProfCString = qosProfile) {
                            using (Helpers.CString topicCString = topicName) {
                                Helpers.ReturnCode.CheckResult(
                                    Generated.DDS_QosProvider.get_datawriter_qos_from_profile(
                                        Handle,
                                        ref qos,
                                        qosLibCString,
                                        qosProfCString,
                                        topicCString));
                                return new Dds.Publication.DataWriterQos(ref qos);
                            }
                        }
                    }
                }
            } finally {
                Generated.DDS_DataWriterQos.finalize(ref qos);
            }
        }

        /// <summary>
        /// DataReader QoS lookup, with the same argument handling as GetDataWriterQos.
        /// </summary>
        internal Dds.Subscription.DataReaderQos GetDataReaderQos(string profile, string topicName) {
            string qosLibrary = null;
            string qosProfile = null;
            if (profile != null) {
                (qosLibrary, qosProfile) = SplitProfile(profile);
            }

            Generated.DDS_DataReaderQos qos;
            Generated.DDS_DataReaderQos.initialize(out qos);
            try {
                using (Lock()) {
                    using (Helpers.CString qosLibCString = qosLibrary) {
                        using (Helpers.CString qosProfCString = qosProfile) {
                            using (Helpers.CString topicCString = topicName) {
                                Helpers.ReturnCode.CheckResult(
                                    Generated.DDS_QosProvider.get_datareader_qos_from_profile(
                                        Handle,
                                        ref qos,
                                        qosLibCString,
                                        qosProfCString,
                                        topicCString));
                                return new Dds.Subscription.DataReaderQos(ref qos);
                            }
                        }
                    }
                }
            } finally {
                Generated.DDS_DataReaderQos.finalize(ref qos);
            }
        }

        /// <summary>
        /// Returns the names of the type libraries as an array, converted from the native sequence
        /// before the using block disposes it. This call does not take the lock.
        /// </summary>
        internal String[] GetTypeLibraries() {
            using (var sequence = Helpers.CStringSeq.CreateEmpty()) {
                Generated.DDS_QosProvider.get_type_libraries(Handle, ref sequence.Native);
                return Helpers.CStringSeq.FromNative(ref sequence.Native);
            }
        }

        /// <summary>
        /// Looks up a type by library and type name. The native result is checked and then
        /// converted to a DynamicType.
        /// </summary>
        internal Types.Dynamic.DynamicType GetTypeCodeFromTypeLibrary(string libraryName, string typeName) {
            using (Helpers.CString libCString = libraryName) {
                using (Helpers.CString typeCString = typeName) {
                    return Types.Dynamic.DynamicType.FromNative(
                        Helpers.ReturnCode.CheckResult(
                            Generated.DDS_QosProvider.get_typecode_from_type_library(
                                Handle,
                                libCString,
                                typeCString)));
                }
            }
        }

        /// <summary>
        /// Called from the Profile constructor, so an override runs before any derived constructor
        /// body. The lock is taken again there, which works because Monitor lets the same thread
        /// re-enter.
        /// </summary>
        internal virtual void ReloadProfiles() {
            using (Lock()) {
                Helpers.ReturnCode.CheckResult(
                    Generated.DDS_QosProvider.load_profilesI(Handle, Helpers.RENLAREXBool.True));
            }
        }

        /// <summary>
        /// Asks the native provider to release the profiles it has loaded, under the lock.
        /// </summary>
        internal void UnloadProfiles() {
            using (Lock()) {
                Helpers.ReturnCode.CheckResult(
                    Generated.DDS_QosProvider.finalize_profilesI(Handle));
            }
        }

        /// <summary>
        /// Splits at the first "::". For example, "A::B::C" has its separator at index 1, giving
        /// library "A" and profile "B::C". "Lib::" gives ("Lib", ""), and "Prof" gives (null,
        /// "Prof").
        /// </summary>
        internal static (string Library, string Profile) SplitProfile(string profile) {
            if (profile == null) {
                return (null, null);
            }
            var separator = profile.IndexOf("::");
            if (separator == -1) {
                return (null, profile);
            }
            var qosLibrary = profile.Substring(0, separator);
            var qosProfile = profile.Substring(separator + 2);
            return (qosLibrary, qosProfile);
        }
        #endregion

        #region Disposable pattern

        /// <summary>
        /// Set once in a constructor and never replaced. In the Profile constructor it may stay
        /// null if wrapping the pointer threw.
        /// </summary>
        internal Generated.DDS_QosProvider Handle { get; }
        /// <summary>
        /// Set by Dispose whether or not a valid handle was released. This class does not check it
        /// before other calls.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// A null handle or an invalid one, such as one marked by the constructor's failure path,
        /// is skipped. Only a live handle is disposed.
        /// </summary>
        private void Dispose(bool disposing) {
            Disposed = true;
            if (!(Handle?.IsInvalid ?? true)) {
                Handle.Dispose();
            }
        }

        /// <summary>
        /// Suppressing finalization stops the finalizer from running Dispose a second time after an
        /// explicit dispose.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Locking

        /// <summary>
        /// By default this takes a monitor on this instance. Derived classes may return a different
        /// lock so that several objects share one.
        /// </summary>
        private protected virtual ILock Lock() => new DefaultLock(this);

        /// <summary>
        /// Enters the monitor in its constructor and exits it in Dispose, so the lock is held
        /// exactly for the `using (Lock())` block. The release must happen on the thread that
        /// entered.
        /// </summary>
        private class DefaultLock : ILock {
            private readonly object lockObj;
            internal DefaultLock(object lockObj) {
                this.lockObj = lockObj;
                System.Threading.Monitor.Enter(lockObj);
            }

            public void Dispose() {
                System.Threading.Monitor.Exit(lockObj);
            }
        }

        #endregion

    }
}
