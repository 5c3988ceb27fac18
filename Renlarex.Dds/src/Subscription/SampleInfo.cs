/*
 * Presents one native DDS_SampleInfo record, reached through a Ref, as managed values. Nothing is
 * cached: each getter reads the record through native.Reference on every call and builds a new
 * value. Raw state fields become a combined DataState, and counts and ranks are grouped into
 * GenerationCount and Rank. Handles, timestamps, sequence numbers, sample identities and GUIDs are
 * each converted from their native fields, and a coherent set pointer is turned into an object or
 * null.
 */
using System;

using Omg.Dds.Core;
using Omg.Dds.Subscription;

using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

using Guid = Renlarex.Dds.Core.Guid;

namespace Renlarex.Dds.Subscription {
    public sealed class SampleInfo {
        internal readonly Ref<DDS_SampleInfo> native;

        internal SampleInfo(ref DDS_SampleInfo nativeSampleInfo) {
            native = new Ref<DDS_SampleInfo>(ref nativeSampleInfo);
        }

        /// <summary>
        /// valid_data is a native flag value that GlobalHelpers.FromNative turns into a bool.
        /// </summary>
        public bool ValidData => GlobalHelpers.FromNative(native.Reference.valid_data);

        /// <summary>
        /// The three native state fields are cast to their enum types and combined into one
        /// DataState.
        /// </summary>
        public Omg.Dds.Subscription.DataState State =>
            Omg.Dds.Subscription.DataState.With((SampleState)native.Reference.sample_state)
                .And((ViewState)native.Reference.view_state)
                .And((InstanceState)native.Reference.instance_state);

        public GenerationCount GenerationCount =>
            new GenerationCount() {
                Disposed = native.Reference.disposed_generation_count,
                NoWriters = native.Reference.no_writers_generation_count
            };

        public Rank Rank =>
            new Rank() {
                SampleRank = native.Reference.sample_rank,
                GenerationRank = native.Reference.generation_rank,
                AbsoluteGenerationRank = native.Reference.absolute_generation_rank
            };

        /// <summary>
        /// Both handle getters pass the native handle field by reference to the InstanceHandle
        /// constructor.
        /// </summary>
        public InstanceHandle InstanceHandle =>
            new InstanceHandle(ref native.Reference.instance_handle);

        public InstanceHandle PublicationHandle =>
            new InstanceHandle(ref native.Reference.publication_handle);

        /// <summary>
        /// Both timestamps are rebuilt from the native seconds and nanoseconds fields.
        /// </summary>
        public Time SourceTimestamp => new Time(native.Reference.source_timestamp.sec,
            native.Reference.source_timestamp.nanosec);

        public Time ReceptionTimestamp => new Time(native.Reference.reception_timestamp.sec,
            native.Reference.reception_timestamp.nanosec);

        /// <summary>
        /// The native sequence number structures are converted to long through
        /// GlobalHelpers.FromNative.
        /// </summary>
        public long PublicationSequenceNumber =>
            GlobalHelpers.FromNative(native.Reference.publication_sequence_number);

        public long ReceptionSequenceNumber =>
            GlobalHelpers.FromNative(native.Reference.reception_sequence_number);

        /// <summary>
        /// Each of the three sample identities pairs a virtual GUID field with its matching virtual
        /// sequence number field, both passed by reference.
        /// </summary>
        public SampleIdentity PublicationVirtualSampleIdentity =>
            new SampleIdentity(ref native.Reference.publication_virtual_guid,
                ref native.Reference.publication_virtual_sequence_number);

        public SampleIdentity OriginalPublicationVirtualSampleIdentity =>
            new SampleIdentity(ref native.Reference.original_publication_virtual_guid,
                ref native.Reference.original_publication_virtual_sequence_number);

        public SampleIdentity RelatedOriginalPublicationVirtualSampleIdentity =>
            new SampleIdentity(ref native.Reference.related_original_publication_virtual_guid,
                ref native.Reference.related_original_publication_virtual_sequence_number);

        public int Flag => native.Reference.flag;

        /// <summary>
        /// GUID fields are passed by read-only reference into the managed Guid constructor.
        /// </summary>
        public Guid SourceGuid => new Guid(in native.Reference.source_guid);

        public Guid RelatedSourceGuid => new Guid(in native.Reference.related_source_guid);

        public Guid RelatedSubscriptionGuid =>
            new Guid(in native.Reference.related_subscription_guid);

        public Guid TopicQueryGuid => new Guid(in native.Reference.topic_query_guid);

        /// <summary>
        /// The native record holds a pointer here. A zero pointer yields null, and any other
        /// pointer is turned into a reference to a DDS_CoherentSetInfo_t that the managed
        /// CoherentSetInfo wraps.
        /// </summary>
        [MaybeNull]
        public CoherentSetInfo CoherentSetInfo {
            get {
                IntPtr nativeCoherentSetInfo = native.Reference.coherent_set_info;
                if (nativeCoherentSetInfo == IntPtr.Zero) {
                    return null;
                }
                return new CoherentSetInfo(ref
                    Ref<DDS_CoherentSetInfo_t>.PtrToRef(nativeCoherentSetInfo));
            }
        }
    }
}
