/*
 * Wraps a native content filtered topic created on a participant from a related topic, a filter
 * expression with parameters, and a filter name. The managed object passed at construction is
 * stored in the native topic's user data through a nested INativeStorage. That lets
 * GetManagedEntity and sequences from CreateSequence map a native pointer back to it. Handle owns
 * the native object; its deleter, like the constructor's failure path, releases the stored managed
 * object and then deletes the native topic through the participant. The other members convert
 * strings to native form and forward expression and parameter edits to the native API.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;

namespace Renlarex.Dds.NativeInterface.Topics
{
    internal sealed class NativeContentFilteredTopic : IDisposable
    {
        /// <summary>
        /// Static so the constructor, DeleteNative, GetManagedEntity and CreateSequence all use the
        /// same user-data storage scheme.
        /// </summary>
        private static readonly INativeStorage nativeStorage = new NativeStorage();

        internal NativeContentFilteredTopic(
            NativeDomainParticipant participant,
            NativeTopic relatedTopic,
            String cftName,
            String filterExpression,
            IEnumerable<String> filterParameters,
            String filterName,
            Object managedCft)
        {
            // The native string conversions are needed only for the create call; the using blocks
            // free them whether creation succeeds or throws.
            using (CString nativeSubName = cftName)
            using (CString nativeFilterExpression = filterExpression)
            using (CString nativeFilterName = filterName)
            using (CStringSeq nativeParams = CStringSeq.CreateFrom(filterParameters))
            {
                // The try block starts after this call, so the cleanup below applies only to a
                // native topic that was actually created.
                IntPtr nativeCft = ReturnCode.CheckResult(
                    DDS_DomainParticipant.create_contentfilteredtopic_with_filter(
                        participant.Handle,
                        nativeSubName,
                        relatedTopic.Handle,
                        nativeFilterExpression,
                        nativeParams.Native,
                        nativeFilterName));
                try
                {
                    // Store the reference to the managed Content Filtered Topic once we know
                    // native content filtered topic creation was successful
                    NativeStorageMethods.StoreManagedObject(nativeStorage, nativeCft, managedCft, GCHandleType.Normal);
                    // The deleter captures participant because deletion goes through the
                    // participant that created the topic. It returns DeleteNative's success flag.
                    Handle = new DDS_ContentFilteredTopic(nativeCft, ptr => DeleteNative(participant, ptr));
                    // Check Handle to see if we successfully got one.
                    ReturnCode.CheckResult(Handle);
                    // Successfully created the native content filtered topic. Transfer ownership to the DDS_ContentFilteredTopic
                    GC.SuppressFinalize(Handle);
                }
                catch
                {
                    // Releases the stored managed object and deletes the created native topic, so
                    // it is not left without an owner when the exception is rethrown.
                    DeleteNative(participant, nativeCft);
                    throw;
                }
            }
        }

        /// <summary>
        /// Releases the user-data reference first, while nativeCft still exists and its user data
        /// can be read, then asks the participant to delete it. The boolean reports whether
        /// deletion returned OK.
        /// </summary>
        private static bool DeleteNative(NativeDomainParticipant nativeParticipant, IntPtr nativeCft)
        {
            NativeStorageMethods.ReleaseManagedObject(nativeStorage, nativeCft);
            return ReturnCode.IsOk(DDS_DomainParticipant.delete_contentfilteredtopic(nativeParticipant.Handle, nativeCft));
        }

        internal void SetExpression(String expression, IEnumerable<String> parameters)
        {
            using (CString nativeFilterExpression = expression)
            using (var nativeParams = CStringSeq.CreateFrom(parameters))
            {
                ReturnCode.CheckResult(
                    DDS_ContentFilteredTopic.set_expression(
                        Handle,
                        nativeFilterExpression,
                        nativeParams.Native));
            }
        }

        internal static T GetManagedEntity<T>(IntPtr nativeEntity)
            where T : class
        {
            return NativeStorageMethods.GetManagedObject<T>(nativeStorage, nativeEntity, true);
        }

        public DDS_ContentFilteredTopic Handle { get; }

        public bool Disposed { get; private set; }

        /// <summary>
        /// Topic-description view of this content filtered topic, for native calls that take a
        /// description.
        /// </summary>
        internal IntPtr AsTopicDescription => GetTopicDescription(Handle.Ptr);

        /// <summary>
        /// The description is the wrapper's first field, so this reads the pointer stored at offset
        /// zero of nativeCft.
        /// </summary>
        internal static unsafe IntPtr GetTopicDescription(IntPtr nativeCft)
        {
            // access the struct field of the DDS_ContentFilteredTopicWrapperI struct:
            // struct DDS_ContentFilteredTopicWrapperI {
            //    DDS_TopicDescription _as_TopicDescription;
            // }
            var wrapper = (DDS_ContentFilteredTopicWrapperI*)nativeCft;
            return wrapper->_as_TopicDescription;
        }

        internal String FilterExpression =>
            ReturnCode.CheckResult(DDS_ContentFilteredTopic.get_filter_expression(Handle)).FromNative();

        internal IEnumerable<String> FilterParameters
        {
            get
            {
                using (var cStringSeq = CStringSeq.CreateEmpty())
                {
                    ReturnCode.CheckResult(
                        DDS_ContentFilteredTopic.get_expression_parameters(
                            Handle, ref cStringSeq.Native));
                    // ToList copies the parameters out before the using block disposes the native
                    // sequence.
                    return cStringSeq.ToList();
                }
            }
            set
            {
                using (CStringSeq cStringSeq = CStringSeq.CreateFrom(value))
                {
                    ReturnCode.CheckResult(
                        DDS_ContentFilteredTopic.set_expression_parameters(
                            Handle, cStringSeq.Native));
                }
            }
        }

        internal void AppendToExpressionParameter(Int32 index, String value)
        {
            using (CString param = value)
            {
                ReturnCode.CheckResult(
                    DDS_ContentFilteredTopic.append_to_expression_parameter(Handle, index, param));
            }
        }

        internal void RemoveFromExpressionParameter(Int32 index, String value)
        {
            using (CString param = value)
            {
                ReturnCode.CheckResult(
                    DDS_ContentFilteredTopic.remove_from_expression_parameter(Handle, index, param));
            }
        }

        /// <summary>
        /// Disposed is set even when there is nothing to release. With the null-conditional check,
        /// a null Handle makes the comparison false, so a null or invalid Handle is skipped.
        /// </summary>
        public void Dispose()
        {
            Disposed = true;
            if (Handle?.IsInvalid == false)
            {
                Handle.Dispose();
            }
        }

        /// <summary>
        /// Keeps the managed object's pointer in the slot returned by get_user_dataI. GetObject
        /// dereferences that slot to read it, and SetObject writes nativeObject into it.
        /// </summary>
        private class NativeStorage : INativeStorage
        {
            public IntPtr GetObject(IntPtr nativeEntity)
            {
                return ReturnCode.CheckResult(
                    GlobalHelpers.Dereference<IntPtr>(
                        ReturnCode.CheckResult(
                            DDS_ContentFilteredTopicExt.get_user_dataI(nativeEntity))));
            }

            public void SetObject(IntPtr nativeEntity, IntPtr nativeObject)
            {
                GlobalHelpers.AssignToDoublePointer<Byte>(
                    ReturnCode.CheckResult(
                        DDS_ContentFilteredTopicExt.get_user_dataI(nativeEntity)), nativeObject);
            }
        }

        /// <summary>
        /// Sequences built here share nativeStorage, so the native content filtered topics in them
        /// resolve to the managed objects stored by the constructor.
        /// </summary>
        internal static NativeReferenceSeq<DDS_ContentFilteredTopicSeq, AnyContentFilteredTopic> CreateSequence()
        {
            return new NativeReferenceSeq<DDS_ContentFilteredTopicSeq, AnyContentFilteredTopic>(nativeStorage);
        }
    }
}
