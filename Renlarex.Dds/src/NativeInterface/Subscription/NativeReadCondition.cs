/*
 * Wraps native read, query and index conditions created on a data reader. Each factory asks the
 * reader's native handle for a condition, checks the pointer, and passes it to the shared
 * constructor. That constructor links the managed condition object to the pointer and wraps it in
 * a DDS_ReadCondition whose release callback deletes it through the same reader. Query members
 * reach the native condition by casting the handle's pointer to DDS_QueryCondition, and Dispose
 * marks the object disposed before releasing the native condition through that callback.
 */
using System;
using System.Collections.Generic;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Subscription;
using ReturnCode = Renlarex.Dds.NativeInterface.Helpers.ReturnCode;

namespace Renlarex.Dds.NativeInterface.Subscription {
    internal class NativeReadCondition : NativeCondition {
        /// <summary>
        /// Hands TryDestroyCondition a deleter bound to the reader that created the condition,
        /// since deletion is made on that reader's native handle.
        /// </summary>
        private static bool DestroyCondition(NativeDataReader reader, IntPtr ptr) {
            return TryDestroyCondition(ptr,
                p => DDS_DataReader.delete_readcondition(reader.Handle, p));
        }

        static internal NativeReadCondition CreateReadCondition(NativeDataReader reader, 
            uint sampleState, uint viewState, uint instanceState, object managedCondition) {
            var handle = ReturnCode.CheckResult(DDS_DataReader.create_readcondition(
                reader.Handle, sampleState, viewState, instanceState));
            return new NativeReadCondition(handle, reader, managedCondition);
        }

        static internal NativeReadCondition CreateQueryCondition(NativeDataReader reader, uint sampleState,
            uint viewState, uint instanceState, string queryExpression, IEnumerable<string> queryParameters, 
            object managedCondition) {
            // The native expression string and parameter sequence are released when these using
            // blocks end, which is after create_querycondition has returned.
            using (var queryExpressionStr = (CString) queryExpression)
            using (var queryParamsSeq = CStringSeq.CreateFrom(queryParameters)) {
                var handle = ReturnCode.CheckResult(DDS_DataReader.create_querycondition(
                    reader.Handle, sampleState, viewState, instanceState,
                    queryExpressionStr, queryParamsSeq.Native));
                return new NativeReadCondition(handle, reader, managedCondition);
            }
        }

        static internal NativeReadCondition CreateIndexCondition(NativeDataReader reader, uint sampleState,
            uint viewState, uint instanceState, CString indexName, long relatedOriginalPublicationVirtualSequenceNumber,
            object managedCondition) {
            // Only the related original publication virtual sequence number of this otherwise
            // default sample info is set, and the struct is passed by reference to
            // create_indexcondition.
            var info = new DDS_SampleInfo();
            GlobalHelpers.ToNative(out info.related_original_publication_virtual_sequence_number,
                relatedOriginalPublicationVirtualSequenceNumber);
            var handle = ReturnCode.CheckResult(DDS_DataReader.create_indexcondition(
                reader.Handle, sampleState, viewState, instanceState, indexName, ref info));
            return new NativeReadCondition(handle, reader, managedCondition);
        }

        private protected NativeReadCondition(IntPtr nativeCondition, NativeDataReader reader,
            object managedCondition) {
            // If linking or wrapping fails, the native condition is deleted here and the exception
            // is rethrown, so a failed construction does not keep the condition it was given.
            try {
                SetManagedCondition(nativeCondition, managedCondition, System.Runtime.InteropServices.GCHandleType.Normal);
                Handle = new DDS_ReadCondition(nativeCondition,
                    ptr => DestroyCondition(reader, ptr)) {
                };
                ReturnCode.CheckResult(Handle);
                // Finalization of the handle is suppressed, so the native condition is released
                // through an explicit Dispose rather than by the finalizer.
                GC.SuppressFinalize(Handle);
            } catch (Exception) {
                DestroyCondition(reader, nativeCondition);
                throw;
            }  
        }

        public IntPtr DataReader => 
            ReturnCode.CheckResult(DDS_ReadCondition.get_datareader(Handle));

        public uint SampleStateMask => 
            DDS_ReadCondition.get_sample_state_mask(Handle);

        public uint ViewStateMask =>
            DDS_ReadCondition.get_view_state_mask(Handle);

        public uint InstanceStateMask =>
            DDS_ReadCondition.get_instance_state_mask(Handle);

        public DDS_ReadCondition Handle { get; }

        /// <summary>
        /// Returns a pointer to the underlying native DDS_Condition.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">If disposed.</exception>
        internal override IntPtr ConditionHandle =>
            ReturnCode.CheckNotClosed(Handle, "ReadCondition").Ptr;

        /// <summary>
        /// Gets the query expression of this condition.
        /// </summary>
        internal string QueryExpression =>
            StringHelper.FromNative(ReturnCode.CheckResult(
                DDS_QueryCondition.get_query_expression((DDS_QueryCondition) Handle.Ptr)));

        /// <summary>
        /// Gets and sets the parameters of the query of this condition.
        /// </summary>
        internal IEnumerable<string> QueryParameters {
            get {
                // The parameters are copied into a managed list before the using block disposes
                // the native sequence they were read into.
                using (var parameters = CStringSeq.CreateEmpty()) {
                    ReturnCode.CheckResult(DDS_QueryCondition.get_query_parameters(
                        (DDS_QueryCondition) Handle.Ptr, ref parameters.Native));
                    return parameters.ToList();
                }
            }
            set {
                using (var parameters = CStringSeq.CreateFrom(value)) {
                    ReturnCode.CheckResult(DDS_QueryCondition.set_query_parameters(
                        (DDS_QueryCondition) Handle.Ptr, parameters.Native));
                }
            }
        }

        internal override void Dispose(bool freeManagedResources) {
            // Disposed is set first. The comparison with false is false both for a null handle and
            // for an invalid one, so either case skips the release.
            Disposed = true;
            if (Handle?.IsInvalid == false) {
                Handle.Dispose();
            }
        }
    }
}
