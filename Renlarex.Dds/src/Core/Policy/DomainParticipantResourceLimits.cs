/*
 * Holds a domain participant's resource limit settings as get-only values and moves them to and
 * from the native DDS_DomainParticipantResourceLimitsQosPolicy struct. Values come either from a
 * native struct, read field by field in the ref constructor, or from a
 * DomainParticipantResourceLimitsBuilder. Default is built once by initializing a native struct,
 * reading it and then finalizing it. Changes go through With, which seeds a builder from the
 * current instance, lets the caller edit it and builds a new instance without touching the
 * original. ToNative writes the values back to a native struct, and Equals and GetHashCode cover
 * every value, so both constructors, ToNative, Equals and GetHashCode must list the same set.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Equality is by content rather than by reference, so two instances read from identical native
    /// structs compare equal and hash alike. Because the class is sealed, the typed Equals never
    /// has to allow for a subclass with extra state.
    /// </summary>
    public sealed class DomainParticipantResourceLimits : IEquatable<DomainParticipantResourceLimits>
    {
        /// <summary>
        /// Each AllocationSettings value converts itself, through its ref constructor when read and
        /// its ToNative when written. This class only routes each one to its matching native field.
        /// </summary>
        public AllocationSettings LocalWriterAllocation { get; }

        public AllocationSettings LocalReaderAllocation { get; }

        public AllocationSettings LocalPublisherAllocation { get; }

        public AllocationSettings LocalSubscriberAllocation { get; }

        public AllocationSettings LocalTopicAllocation { get; }

        public AllocationSettings RemoteWriterAllocation { get; }

        public AllocationSettings RemoteReaderAllocation { get; }

        public AllocationSettings RemoteParticipantAllocation { get; }

        public AllocationSettings MatchingWriterReaderPairAllocation { get; }

        public AllocationSettings MatchingReaderWriterPairAllocation { get; }

        public AllocationSettings IgnoredEntityAllocation { get; }

        public AllocationSettings ContentFilteredTopicAllocation { get; }

        public AllocationSettings ContentFilterAllocation { get; }

        public AllocationSettings ReadConditionAllocation { get; }

        public AllocationSettings QueryConditionAllocation { get; }

        public AllocationSettings OutstandingAsynchronousSampleAllocation { get; }

        public AllocationSettings FlowControllerAllocation { get; }

        /// <summary>
        /// The hash-bucket counts are plain ints passed between this class and the native struct
        /// exactly as given. No range check is made here, so zero or a negative count reaches
        /// native code unchanged.
        /// </summary>
        public int LocalWriterHashBuckets { get; }

        public int LocalReaderHashBuckets { get; }

        public int LocalPublisherHashBuckets { get; }

        public int LocalSubscriberHashBuckets { get; }

        public int LocalTopicHashBuckets { get; }

        public int RemoteWriterHashBuckets { get; }

        public int RemoteReaderHashBuckets { get; }

        public int RemoteParticipantHashBuckets { get; }

        public int MatchingWriterReaderPairHashBuckets { get; }

        public int MatchingReaderWriterPairHashBuckets { get; }

        public int IgnoredEntityHashBuckets { get; }

        public int ContentFilteredTopicHashBuckets { get; }

        public int ContentFilterHashBuckets { get; }

        public int FlowControllerHashBuckets { get; }

        /// <summary>
        /// Like the other integer limits, it is copied in both directions with no validation in
        /// this class.
        /// </summary>
        public int MaxGatherDestinations { get; }

        /// <summary>
        /// The MaxLength values are copied as given in both directions and are checked by nothing
        /// in this class.
        /// </summary>
        public int ParticipantUserDataMaxLength { get; }

        /// <summary>
        /// Although internal and hidden from callers outside the assembly, it is still read from
        /// and written to the native struct, hashed, and compared in Equals. Two instances that
        /// differ only here are therefore unequal.
        /// </summary>
        internal int InterParticipantDataMaxLength { get; }

        public int TopicDataMaxLength { get; }

        public int PublisherGroupDataMaxLength { get; }

        public int SubscriberGroupDataMaxLength { get; }

        public int WriterUserDataMaxLength { get; }

        public int ReaderUserDataMaxLength { get; }

        public int MaxPartitions { get; }

        public int MaxPartitionCumulativeCharacters { get; }

        /// <summary>
        /// Native boolean fields go through GlobalHelpers.FromNative when read and
        /// GlobalHelpers.ToNative when written. The integer fields, by contrast, are assigned
        /// directly.
        /// </summary>
        internal bool DefaultPartitionMatchesAll { get; }

        /// <summary>
        /// Internal, yet it is carried through the native conversion, equality and hashing just
        /// like the public values.
        /// </summary>
        internal bool AllowNoPartitions { get; }

        public int TypeCodeMaxSerializedLength { get; }

        public int TypeObjectMaxSerializedLength { get; }

        public int SerializedTypeObjectDynamicAllocationThreshold { get; }

        public int TypeObjectMaxDeserializedLength { get; }

        public int DeserializedTypeObjectDynamicAllocationThreshold { get; }

        public int ContentfilterPropertyMaxLength { get; }

        public int ChannelSeqMaxLength { get; }

        public int ChannelFilterExpressionMaxLength { get; }

        public int ParticipantPropertyListMaxLength { get; }

        public int ParticipantPropertyStringMaxLength { get; }

        public int WriterPropertyListMaxLength { get; }

        public int WriterPropertyStringMaxLength { get; }

        public int ReaderPropertyListMaxLength { get; }

        public int ReaderPropertyStringMaxLength { get; }

        /// <summary>
        /// Internal, yet it is carried through the native conversion, equality and hashing like
        /// every other value.
        /// </summary>
        internal int PluginInfoParameterMaxLength { get; }

        public int MaxEndpointGroups { get; }

        public int MaxEndpointGroupCumulativeCharacters { get; }

        public int TransportInfoListMaxLength { get; }

        /// <summary>
        /// It is read by casting the native enum value and written by casting it back, so
        /// IgnoredEntityReplacementKind members must keep the same numeric values as the native
        /// kinds. C# enum casts do not validate, so a native value with no matching member still
        /// arrives, as an unnamed enum value.
        /// </summary>
        public IgnoredEntityReplacementKind IgnoredEntityReplacement { get; }

        /// <summary>
        /// Declared after IgnoredEntityReplacement rather than beside the other allocation
        /// settings. Every method names it explicitly, so its position only affects the order in
        /// which GetHashCode mixes it in.
        /// </summary>
        public AllocationSettings RemoteTopicQueryAllocation { get; }

        public int RemoteTopicQueryHashBuckets { get; }

        public int WriterDataTagListMaxLength { get; }

        public int WriterDataTagStringMaxLength { get; }

        public int ReaderDataTagListMaxLength { get; }

        public int ReaderDataTagStringMaxLength { get; }

        /// <summary>
        /// This is the only unsigned value. It stays a uint through reading, writing, the ==
        /// comparison and hashing.
        /// </summary>
        public uint ShmemRefTransferModeMaxSegments { get; }

        /// <summary>
        /// Builds the instance behind Default by initializing a native policy struct, reading every
        /// value from it through the ref constructor, and finalizing it.
        /// </summary>
        private static DomainParticipantResourceLimits CreateDefault()
        {
            // The struct is a local, so it belongs to this method, and this method must finalize
            // it.
            DDS_DomainParticipantResourceLimitsQosPolicy native;
            // initialize fills the struct before anything reads it. Because the parameter is out,
            // whatever native held before does not matter.
            DDS_DomainParticipantResourceLimitsQosPolicy.initialize(out native);
            // The try begins only after initialize succeeds, so finalize never runs on a struct
            // that was never initialized.
            try
            {
                // The constructor finishes reading every field before the finally block runs, so
                // all reads happen while the native struct is still initialized.
                return new DomainParticipantResourceLimits(ref native);
            }
            finally
            {
                // Placed in finally so the struct is finalized whether construction succeeds or
                // throws. An exception from the constructor still propagates after this call
                // returns.
                DDS_DomainParticipantResourceLimitsQosPolicy.finalize(ref native);
            }
        }

        /// <summary>
        /// Copies each value from the builder into the get-only properties, with no conversion or
        /// checks. Both constructors are internal, so code outside the assembly can obtain
        /// instances only through Default and With.
        /// </summary>
        internal DomainParticipantResourceLimits(DomainParticipantResourceLimitsBuilder data)
        {
            // The assignments follow the property declaration order. Each property is set
            // independently, so reordering them would not change the result.
            LocalWriterAllocation = data.LocalWriterAllocation;
            LocalReaderAllocation = data.LocalReaderAllocation;
            LocalPublisherAllocation = data.LocalPublisherAllocation;
            LocalSubscriberAllocation = data.LocalSubscriberAllocation;
            LocalTopicAllocation = data.LocalTopicAllocation;
            RemoteWriterAllocation = data.RemoteWriterAllocation;
            RemoteReaderAllocation = data.RemoteReaderAllocation;
            RemoteParticipantAllocation = data.RemoteParticipantAllocation;
            MatchingWriterReaderPairAllocation = data.MatchingWriterReaderPairAllocation;
            MatchingReaderWriterPairAllocation = data.MatchingReaderWriterPairAllocation;
            IgnoredEntityAllocation = data.IgnoredEntityAllocation;
            ContentFilteredTopicAllocation = data.ContentFilteredTopicAllocation;
            ContentFilterAllocation = data.ContentFilterAllocation;
            ReadConditionAllocation = data.ReadConditionAllocation;
            QueryConditionAllocation = data.QueryConditionAllocation;
            OutstandingAsynchronousSampleAllocation = data.OutstandingAsynchronousSampleAllocation;
            FlowControllerAllocation = data.FlowControllerAllocation;
            LocalWriterHashBuckets = data.LocalWriterHashBuckets;
            LocalReaderHashBuckets = data.LocalReaderHashBuckets;
            LocalPublisherHashBuckets = data.LocalPublisherHashBuckets;
            LocalSubscriberHashBuckets = data.LocalSubscriberHashBuckets;
            LocalTopicHashBuckets = data.LocalTopicHashBuckets;
            RemoteWriterHashBuckets = data.RemoteWriterHashBuckets;
            RemoteReaderHashBuckets = data.RemoteReaderHashBuckets;
            RemoteParticipantHashBuckets = data.RemoteParticipantHashBuckets;
            MatchingWriterReaderPairHashBuckets = data.MatchingWriterReaderPairHashBuckets;
            MatchingReaderWriterPairHashBuckets = data.MatchingReaderWriterPairHashBuckets;
            IgnoredEntityHashBuckets = data.IgnoredEntityHashBuckets;
            ContentFilteredTopicHashBuckets = data.ContentFilteredTopicHashBuckets;
            ContentFilterHashBuckets = data.ContentFilterHashBuckets;
            FlowControllerHashBuckets = data.FlowControllerHashBuckets;
            MaxGatherDestinations = data.MaxGatherDestinations;
            ParticipantUserDataMaxLength = data.ParticipantUserDataMaxLength;
            InterParticipantDataMaxLength = data.InterParticipantDataMaxLength;
            TopicDataMaxLength = data.TopicDataMaxLength;
            PublisherGroupDataMaxLength = data.PublisherGroupDataMaxLength;
            SubscriberGroupDataMaxLength = data.SubscriberGroupDataMaxLength;
            WriterUserDataMaxLength = data.WriterUserDataMaxLength;
            ReaderUserDataMaxLength = data.ReaderUserDataMaxLength;
            // Partition limits pass through as given. Nothing here relates MaxPartitions to
            // MaxPartitionCumulativeCharacters or enforces either one.
            MaxPartitions = data.MaxPartitions;
            MaxPartitionCumulativeCharacters = data.MaxPartitionCumulativeCharacters;
            // The builder already holds managed values, so these flags are assigned as they are.
            // Only the native constructor and ToNative go through GlobalHelpers.
            DefaultPartitionMatchesAll = data.DefaultPartitionMatchesAll;
            AllowNoPartitions = data.AllowNoPartitions;
            TypeCodeMaxSerializedLength = data.TypeCodeMaxSerializedLength;
            TypeObjectMaxSerializedLength = data.TypeObjectMaxSerializedLength;
            SerializedTypeObjectDynamicAllocationThreshold = data.SerializedTypeObjectDynamicAllocationThreshold;
            TypeObjectMaxDeserializedLength = data.TypeObjectMaxDeserializedLength;
            DeserializedTypeObjectDynamicAllocationThreshold = data.DeserializedTypeObjectDynamicAllocationThreshold;
            ContentfilterPropertyMaxLength = data.ContentfilterPropertyMaxLength;
            ChannelSeqMaxLength = data.ChannelSeqMaxLength;
            ChannelFilterExpressionMaxLength = data.ChannelFilterExpressionMaxLength;
            ParticipantPropertyListMaxLength = data.ParticipantPropertyListMaxLength;
            ParticipantPropertyStringMaxLength = data.ParticipantPropertyStringMaxLength;
            WriterPropertyListMaxLength = data.WriterPropertyListMaxLength;
            WriterPropertyStringMaxLength = data.WriterPropertyStringMaxLength;
            ReaderPropertyListMaxLength = data.ReaderPropertyListMaxLength;
            ReaderPropertyStringMaxLength = data.ReaderPropertyStringMaxLength;
            PluginInfoParameterMaxLength = data.PluginInfoParameterMaxLength;
            MaxEndpointGroups = data.MaxEndpointGroups;
            MaxEndpointGroupCumulativeCharacters = data.MaxEndpointGroupCumulativeCharacters;
            TransportInfoListMaxLength = data.TransportInfoListMaxLength;
            // The builder's replacement kind is taken as it is, so no enum cast happens on this
            // path.
            IgnoredEntityReplacement = data.IgnoredEntityReplacement;
            RemoteTopicQueryAllocation = data.RemoteTopicQueryAllocation;
            RemoteTopicQueryHashBuckets = data.RemoteTopicQueryHashBuckets;
            WriterDataTagListMaxLength = data.WriterDataTagListMaxLength;
            WriterDataTagStringMaxLength = data.WriterDataTagStringMaxLength;
            ReaderDataTagListMaxLength = data.ReaderDataTagListMaxLength;
            ReaderDataTagStringMaxLength = data.ReaderDataTagStringMaxLength;
            // This is the last assignment. A property missing from this list would keep its type
            // default, such as zero, in every instance made by With.
            ShmemRefTransferModeMaxSegments = data.ShmemRefTransferModeMaxSegments;
    }

        /// <summary>
        /// Reads every value from a native policy struct. The struct is passed by ref, so it is not
        /// copied on the call, and the caller stays responsible for finalizing it, as CreateDefault
        /// does after this constructor returns.
        /// </summary>
        internal DomainParticipantResourceLimits(ref DDS_DomainParticipantResourceLimitsQosPolicy native)
        {
            // Each allocation field is passed by ref to the AllocationSettings constructor, which
            // builds its value from that field.
            LocalWriterAllocation = new AllocationSettings(ref native.local_writer_allocation);
            LocalReaderAllocation = new AllocationSettings(ref native.local_reader_allocation);
            LocalPublisherAllocation = new AllocationSettings(ref native.local_publisher_allocation);
            LocalSubscriberAllocation = new AllocationSettings(ref native.local_subscriber_allocation);
            LocalTopicAllocation = new AllocationSettings(ref native.local_topic_allocation);
            RemoteWriterAllocation = new AllocationSettings(ref native.remote_writer_allocation);
            RemoteReaderAllocation = new AllocationSettings(ref native.remote_reader_allocation);
            RemoteParticipantAllocation = new AllocationSettings(ref native.remote_participant_allocation);
            MatchingWriterReaderPairAllocation = new AllocationSettings(ref native.matching_writer_reader_pair_allocation);
            MatchingReaderWriterPairAllocation = new AllocationSettings(ref native.matching_reader_writer_pair_allocation);
            IgnoredEntityAllocation = new AllocationSettings(ref native.ignored_entity_allocation);
            ContentFilteredTopicAllocation = new AllocationSettings(ref native.content_filtered_topic_allocation);
            ContentFilterAllocation = new AllocationSettings(ref native.content_filter_allocation);
            ReadConditionAllocation = new AllocationSettings(ref native.read_condition_allocation);
            QueryConditionAllocation = new AllocationSettings(ref native.query_condition_allocation);
            OutstandingAsynchronousSampleAllocation = new AllocationSettings(ref native.outstanding_asynchronous_sample_allocation);
            FlowControllerAllocation = new AllocationSettings(ref native.flow_controller_allocation);
            // Integer fields are assigned straight across without a cast, with no clamping or
            // range check.
            LocalWriterHashBuckets = native.local_writer_hash_buckets;
            LocalReaderHashBuckets = native.local_reader_hash_buckets;
            LocalPublisherHashBuckets = native.local_publisher_hash_buckets;
            LocalSubscriberHashBuckets = native.local_subscriber_hash_buckets;
            LocalTopicHashBuckets = native.local_topic_hash_buckets;
            RemoteWriterHashBuckets = native.remote_writer_hash_buckets;
            RemoteReaderHashBuckets = native.remote_reader_hash_buckets;
            RemoteParticipantHashBuckets = native.remote_participant_hash_buckets;
            MatchingWriterReaderPairHashBuckets = native.matching_writer_reader_pair_hash_buckets;
            MatchingReaderWriterPairHashBuckets = native.matching_reader_writer_pair_hash_buckets;
            IgnoredEntityHashBuckets = native.ignored_entity_hash_buckets;
            ContentFilteredTopicHashBuckets = native.content_filtered_topic_hash_buckets;
            ContentFilterHashBuckets = native.content_filter_hash_buckets;
            FlowControllerHashBuckets = native.flow_controller_hash_buckets;
            MaxGatherDestinations = native.max_gather_destinations;
            ParticipantUserDataMaxLength = native.participant_user_data_max_length;
            InterParticipantDataMaxLength = native.inter_participant_data_max_length;
            TopicDataMaxLength = native.topic_data_max_length;
            PublisherGroupDataMaxLength = native.publisher_group_data_max_length;
            SubscriberGroupDataMaxLength = native.subscriber_group_data_max_length;
            WriterUserDataMaxLength = native.writer_user_data_max_length;
            ReaderUserDataMaxLength = native.reader_user_data_max_length;
            MaxPartitions = native.max_partitions;
            MaxPartitionCumulativeCharacters = native.max_partition_cumulative_characters;
            // GlobalHelpers.FromNative turns the native boolean field into a bool. These two flags
            // are the only values read through that helper.
            DefaultPartitionMatchesAll = GlobalHelpers.FromNative(native.default_partition_matches_all);
            AllowNoPartitions = GlobalHelpers.FromNative(native.allow_no_partitions);
            TypeCodeMaxSerializedLength = native.type_code_max_serialized_length;
            TypeObjectMaxSerializedLength = native.type_object_max_serialized_length;
            SerializedTypeObjectDynamicAllocationThreshold = native.serialized_type_object_dynamic_allocation_threshold;
            TypeObjectMaxDeserializedLength = native.type_object_max_deserialized_length;
            DeserializedTypeObjectDynamicAllocationThreshold = native.deserialized_type_object_dynamic_allocation_threshold;
            ContentfilterPropertyMaxLength = native.contentfilter_property_max_length;
            ChannelSeqMaxLength = native.channel_seq_max_length;
            ChannelFilterExpressionMaxLength = native.channel_filter_expression_max_length;
            ParticipantPropertyListMaxLength = native.participant_property_list_max_length;
            ParticipantPropertyStringMaxLength = native.participant_property_string_max_length;
            WriterPropertyListMaxLength = native.writer_property_list_max_length;
            WriterPropertyStringMaxLength = native.writer_property_string_max_length;
            ReaderPropertyListMaxLength = native.reader_property_list_max_length;
            ReaderPropertyStringMaxLength = native.reader_property_string_max_length;
            PluginInfoParameterMaxLength = native.plugin_info_parameter_max_length;
            MaxEndpointGroups = native.max_endpoint_groups;
            MaxEndpointGroupCumulativeCharacters = native.max_endpoint_group_cumulative_characters;
            TransportInfoListMaxLength = native.transport_info_list_max_length;
            // The enum cast relies on numeric values matching between IgnoredEntityReplacementKind
            // and the native kind; an unmatched value is kept, not rejected.
            IgnoredEntityReplacement = (IgnoredEntityReplacementKind)native.ignored_entity_replacement_kind;
            // This allocation setting is read after the integer limits, but the reading order has
            // no effect because each line reads a distinct field.
            RemoteTopicQueryAllocation = new AllocationSettings(ref native.remote_topic_query_allocation);
            RemoteTopicQueryHashBuckets = native.remote_topic_query_hash_buckets;
            WriterDataTagListMaxLength = native.writer_data_tag_list_max_length;
            WriterDataTagStringMaxLength = native.writer_data_tag_string_max_length;
            ReaderDataTagListMaxLength = native.reader_data_tag_list_max_length;
            ReaderDataTagStringMaxLength = native.reader_data_tag_string_max_length;
            // Every property is assigned by this point. A property left out here would keep its
            // type default and would then differ from the builder path in Equals.
            ShmemRefTransferModeMaxSegments = native.shmem_ref_transfer_mode_max_segments;
        }

        /// <summary>
        /// Returns a modified copy: the builder starts from this instance's values, the callback
        /// changes the ones it needs, and Build produces a new instance. This instance never
        /// changes, so Default can be shared and used as the starting point, as in Default.With(b
        /// =&gt; ...). A null build delegate throws NullReferenceException when invoked, before any
        /// instance is built.
        /// </summary>
        public DomainParticipantResourceLimits With(Action<DomainParticipantResourceLimitsBuilder> build)
        {
            // Because the builder is seeded from this instance, every value the callback leaves
            // alone keeps its current setting in the result.
            var builder = new DomainParticipantResourceLimitsBuilder(this);
            // If the callback throws, the exception propagates, no new instance is returned, and
            // the half-edited builder is discarded.
            build(builder);
            // Build is called once, after the callback returns, so every change the callback makes
            // is in place before the new instance is created.
            return builder.Build();
        }

        /// <summary>
        /// Writes every value into an existing native struct, mirroring the ref constructor in the
        /// opposite direction. It never calls initialize or finalize, so preparing and releasing
        /// the struct remain the caller's job, as in CreateDefault.
        /// </summary>
        internal void ToNative(ref DDS_DomainParticipantResourceLimitsQosPolicy native)
        {
            // Each allocation setting writes itself into its native sub-struct through
            // AllocationSettings.ToNative.
            LocalWriterAllocation.ToNative(ref native.local_writer_allocation);
            LocalReaderAllocation.ToNative(ref native.local_reader_allocation);
            LocalPublisherAllocation.ToNative(ref native.local_publisher_allocation);
            LocalSubscriberAllocation.ToNative(ref native.local_subscriber_allocation);
            LocalTopicAllocation.ToNative(ref native.local_topic_allocation);
            RemoteWriterAllocation.ToNative(ref native.remote_writer_allocation);
            RemoteReaderAllocation.ToNative(ref native.remote_reader_allocation);
            RemoteParticipantAllocation.ToNative(ref native.remote_participant_allocation);
            MatchingWriterReaderPairAllocation.ToNative(ref native.matching_writer_reader_pair_allocation);
            MatchingReaderWriterPairAllocation.ToNative(ref native.matching_reader_writer_pair_allocation);
            IgnoredEntityAllocation.ToNative(ref native.ignored_entity_allocation);
            ContentFilteredTopicAllocation.ToNative(ref native.content_filtered_topic_allocation);
            ContentFilterAllocation.ToNative(ref native.content_filter_allocation);
            ReadConditionAllocation.ToNative(ref native.read_condition_allocation);
            QueryConditionAllocation.ToNative(ref native.query_condition_allocation);
            OutstandingAsynchronousSampleAllocation.ToNative(ref native.outstanding_asynchronous_sample_allocation);
            FlowControllerAllocation.ToNative(ref native.flow_controller_allocation);
            // Integer values are stored directly into their native fields, with no check of their
            // range.
            native.local_writer_hash_buckets = LocalWriterHashBuckets;
            native.local_reader_hash_buckets = LocalReaderHashBuckets;
            native.local_publisher_hash_buckets = LocalPublisherHashBuckets;
            native.local_subscriber_hash_buckets = LocalSubscriberHashBuckets;
            native.local_topic_hash_buckets = LocalTopicHashBuckets;
            native.remote_writer_hash_buckets = RemoteWriterHashBuckets;
            native.remote_reader_hash_buckets = RemoteReaderHashBuckets;
            native.remote_participant_hash_buckets = RemoteParticipantHashBuckets;
            native.matching_writer_reader_pair_hash_buckets = MatchingWriterReaderPairHashBuckets;
            native.matching_reader_writer_pair_hash_buckets = MatchingReaderWriterPairHashBuckets;
            native.ignored_entity_hash_buckets = IgnoredEntityHashBuckets;
            native.content_filtered_topic_hash_buckets = ContentFilteredTopicHashBuckets;
            native.content_filter_hash_buckets = ContentFilterHashBuckets;
            native.flow_controller_hash_buckets = FlowControllerHashBuckets;
            native.max_gather_destinations = MaxGatherDestinations;
            native.participant_user_data_max_length = ParticipantUserDataMaxLength;
            native.inter_participant_data_max_length = InterParticipantDataMaxLength;
            native.topic_data_max_length = TopicDataMaxLength;
            native.publisher_group_data_max_length = PublisherGroupDataMaxLength;
            native.subscriber_group_data_max_length = SubscriberGroupDataMaxLength;
            native.writer_user_data_max_length = WriterUserDataMaxLength;
            native.reader_user_data_max_length = ReaderUserDataMaxLength;
            native.max_partitions = MaxPartitions;
            native.max_partition_cumulative_characters = MaxPartitionCumulativeCharacters;
            // Booleans go through GlobalHelpers.ToNative, the counterpart of the FromNative calls
            // in the ref constructor.
            native.default_partition_matches_all = GlobalHelpers.ToNative(DefaultPartitionMatchesAll);
            native.allow_no_partitions = GlobalHelpers.ToNative(AllowNoPartitions);
            native.type_code_max_serialized_length = TypeCodeMaxSerializedLength;
            native.type_object_max_serialized_length = TypeObjectMaxSerializedLength;
            native.serialized_type_object_dynamic_allocation_threshold = SerializedTypeObjectDynamicAllocationThreshold;
            native.type_object_max_deserialized_length = TypeObjectMaxDeserializedLength;
            native.deserialized_type_object_dynamic_allocation_threshold = DeserializedTypeObjectDynamicAllocationThreshold;
            native.contentfilter_property_max_length = ContentfilterPropertyMaxLength;
            native.channel_seq_max_length = ChannelSeqMaxLength;
            native.channel_filter_expression_max_length = ChannelFilterExpressionMaxLength;
            native.participant_property_list_max_length = ParticipantPropertyListMaxLength;
            native.participant_property_string_max_length = ParticipantPropertyStringMaxLength;
            native.writer_property_list_max_length = WriterPropertyListMaxLength;
            native.writer_property_string_max_length = WriterPropertyStringMaxLength;
            native.reader_property_list_max_length = ReaderPropertyListMaxLength;
            native.reader_property_string_max_length = ReaderPropertyStringMaxLength;
            native.plugin_info_parameter_max_length = PluginInfoParameterMaxLength;
            native.max_endpoint_groups = MaxEndpointGroups;
            native.max_endpoint_group_cumulative_characters = MaxEndpointGroupCumulativeCharacters;
            native.transport_info_list_max_length = TransportInfoListMaxLength;
            // Casting back to the native enum type relies on matching numeric values, the same
            // rule the read side depends on.
            native.ignored_entity_replacement_kind = (DDS_DomainParticipantResourceLimitsIgnoredEntityReplacementKind)IgnoredEntityReplacement;
            // Each line targets a distinct native field, so the order of these writes does not
            // change the resulting struct.
            RemoteTopicQueryAllocation.ToNative(ref native.remote_topic_query_allocation);
            native.remote_topic_query_hash_buckets = RemoteTopicQueryHashBuckets;
            native.writer_data_tag_list_max_length = WriterDataTagListMaxLength;
            native.writer_data_tag_string_max_length = WriterDataTagStringMaxLength;
            native.reader_data_tag_list_max_length = ReaderDataTagListMaxLength;
            native.reader_data_tag_string_max_length = ReaderDataTagStringMaxLength;
            // Every property has been written by now. A property left out of this method would
            // leave its native field with whatever value it had before.
            native.shmem_ref_transfer_mode_max_segments = ShmemRefTransferModeMaxSegments;
        }

        /// <summary>
        /// Mixes every value, internal ones included, into System.HashCode in a fixed order, so
        /// instances that Equals treats as equal get the same hash. System.HashCode is seeded
        /// randomly per process, so the result changes between runs and must not be stored or sent
        /// elsewhere. A value hashed here but missing from Equals would let equal instances hash
        /// differently and break dictionary and set lookups.
        /// </summary>
        public override int GetHashCode()
        {
            // The HashCode accumulator is a local, so each call starts from a fresh state.
            var hash = new HashCode();
            // The AllocationSettings values contribute through their own GetHashCode, so they must
            // hash consistently with their own Equals.
            hash.Add(LocalWriterAllocation);
            hash.Add(LocalReaderAllocation);
            hash.Add(LocalPublisherAllocation);
            hash.Add(LocalSubscriberAllocation);
            hash.Add(LocalTopicAllocation);
            hash.Add(RemoteWriterAllocation);
            hash.Add(RemoteReaderAllocation);
            hash.Add(RemoteParticipantAllocation);
            hash.Add(MatchingWriterReaderPairAllocation);
            hash.Add(MatchingReaderWriterPairAllocation);
            hash.Add(IgnoredEntityAllocation);
            hash.Add(ContentFilteredTopicAllocation);
            hash.Add(ContentFilterAllocation);
            hash.Add(ReadConditionAllocation);
            hash.Add(QueryConditionAllocation);
            hash.Add(OutstandingAsynchronousSampleAllocation);
            hash.Add(FlowControllerAllocation);
            hash.Add(LocalWriterHashBuckets);
            hash.Add(LocalReaderHashBuckets);
            hash.Add(LocalPublisherHashBuckets);
            hash.Add(LocalSubscriberHashBuckets);
            hash.Add(LocalTopicHashBuckets);
            hash.Add(RemoteWriterHashBuckets);
            hash.Add(RemoteReaderHashBuckets);
            hash.Add(RemoteParticipantHashBuckets);
            hash.Add(MatchingWriterReaderPairHashBuckets);
            hash.Add(MatchingReaderWriterPairHashBuckets);
            hash.Add(IgnoredEntityHashBuckets);
            hash.Add(ContentFilteredTopicHashBuckets);
            hash.Add(ContentFilterHashBuckets);
            hash.Add(FlowControllerHashBuckets);
            hash.Add(MaxGatherDestinations);
            hash.Add(ParticipantUserDataMaxLength);
            hash.Add(InterParticipantDataMaxLength);
            hash.Add(TopicDataMaxLength);
            hash.Add(PublisherGroupDataMaxLength);
            hash.Add(SubscriberGroupDataMaxLength);
            hash.Add(WriterUserDataMaxLength);
            hash.Add(ReaderUserDataMaxLength);
            hash.Add(MaxPartitions);
            hash.Add(MaxPartitionCumulativeCharacters);
            // A bool value is added like any other value, so the two flags count toward the hash.
            hash.Add(DefaultPartitionMatchesAll);
            hash.Add(AllowNoPartitions);
            hash.Add(TypeCodeMaxSerializedLength);
            hash.Add(TypeObjectMaxSerializedLength);
            hash.Add(SerializedTypeObjectDynamicAllocationThreshold);
            hash.Add(TypeObjectMaxDeserializedLength);
            hash.Add(DeserializedTypeObjectDynamicAllocationThreshold);
            hash.Add(ContentfilterPropertyMaxLength);
            hash.Add(ChannelSeqMaxLength);
            hash.Add(ChannelFilterExpressionMaxLength);
            hash.Add(ParticipantPropertyListMaxLength);
            hash.Add(ParticipantPropertyStringMaxLength);
            hash.Add(WriterPropertyListMaxLength);
            hash.Add(WriterPropertyStringMaxLength);
            hash.Add(ReaderPropertyListMaxLength);
            hash.Add(ReaderPropertyStringMaxLength);
            hash.Add(PluginInfoParameterMaxLength);
            hash.Add(MaxEndpointGroups);
            hash.Add(MaxEndpointGroupCumulativeCharacters);
            hash.Add(TransportInfoListMaxLength);
            // The enum value is hashed directly, so an unnamed value read from native code still
            // hashes consistently.
            hash.Add(IgnoredEntityReplacement);
            hash.Add(RemoteTopicQueryAllocation);
            hash.Add(RemoteTopicQueryHashBuckets);
            hash.Add(WriterDataTagListMaxLength);
            hash.Add(WriterDataTagStringMaxLength);
            hash.Add(ReaderDataTagListMaxLength);
            hash.Add(ReaderDataTagStringMaxLength);
            hash.Add(ShmemRefTransferModeMaxSegments);
            // ToHashCode finalizes the accumulated state into the int that is returned.
            return hash.ToHashCode();
        }

        /// <summary>
        /// The as cast yields null for a null argument and for objects of any other type, and the
        /// typed Equals returns false for null. Such arguments are therefore never equal to this
        /// instance.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as DomainParticipantResourceLimits);
        }

        /// <summary>
        /// Compares every value the class holds, internal ones included, so the result agrees with
        /// GetHashCode.
        /// </summary>
        public bool Equals(DomainParticipantResourceLimits other)
        {
            // This class declares no == operator, so the test compares references and checks only
            // for null.
            if (other == null) return false;
            // The same-instance shortcut skips the field-by-field walk, for example when Default
            // is compared with itself.
            if (object.ReferenceEquals(this, other)) return true;
            // The && chain stops at the first differing value, so the order of the terms affects
            // speed but not the result. Allocation settings are compared with their own Equals,
            // and the integer, bool, enum and uint values with ==.
            return LocalWriterAllocation.Equals(other.LocalWriterAllocation)
                && LocalReaderAllocation.Equals(other.LocalReaderAllocation)
                && LocalPublisherAllocation.Equals(other.LocalPublisherAllocation)
                && LocalSubscriberAllocation.Equals(other.LocalSubscriberAllocation)
                && LocalTopicAllocation.Equals(other.LocalTopicAllocation)
                && RemoteWriterAllocation.Equals(other.RemoteWriterAllocation)
                && RemoteReaderAllocation.Equals(other.RemoteReaderAllocation)
                && RemoteParticipantAllocation.Equals(other.RemoteParticipantAllocation)
                && MatchingWriterReaderPairAllocation.Equals(other.MatchingWriterReaderPairAllocation)
                && MatchingReaderWriterPairAllocation.Equals(other.MatchingReaderWriterPairAllocation)
                && IgnoredEntityAllocation.Equals(other.IgnoredEntityAllocation)
                && ContentFilteredTopicAllocation.Equals(other.ContentFilteredTopicAllocation)
                && ContentFilterAllocation.Equals(other.ContentFilterAllocation)
                && ReadConditionAllocation.Equals(other.ReadConditionAllocation)
                && QueryConditionAllocation.Equals(other.QueryConditionAllocation)
                && OutstandingAsynchronousSampleAllocation.Equals(other.OutstandingAsynchronousSampleAllocation)
                && FlowControllerAllocation.Equals(other.FlowControllerAllocation)
                && LocalWriterHashBuckets == other.LocalWriterHashBuckets
                && LocalReaderHashBuckets == other.LocalReaderHashBuckets
                && LocalPublisherHashBuckets == other.LocalPublisherHashBuckets
                && LocalSubscriberHashBuckets == other.LocalSubscriberHashBuckets
                && LocalTopicHashBuckets == other.LocalTopicHashBuckets
                && RemoteWriterHashBuckets == other.RemoteWriterHashBuckets
                && RemoteReaderHashBuckets == other.RemoteReaderHashBuckets
                && RemoteParticipantHashBuckets == other.RemoteParticipantHashBuckets
                && MatchingWriterReaderPairHashBuckets == other.MatchingWriterReaderPairHashBuckets
                && MatchingReaderWriterPairHashBuckets == other.MatchingReaderWriterPairHashBuckets
                && IgnoredEntityHashBuckets == other.IgnoredEntityHashBuckets
                && ContentFilteredTopicHashBuckets == other.ContentFilteredTopicHashBuckets
                && ContentFilterHashBuckets == other.ContentFilterHashBuckets
                && FlowControllerHashBuckets == other.FlowControllerHashBuckets
                && MaxGatherDestinations == other.MaxGatherDestinations
                && ParticipantUserDataMaxLength == other.ParticipantUserDataMaxLength
                && InterParticipantDataMaxLength == other.InterParticipantDataMaxLength
                && TopicDataMaxLength == other.TopicDataMaxLength
                && PublisherGroupDataMaxLength == other.PublisherGroupDataMaxLength
                && SubscriberGroupDataMaxLength == other.SubscriberGroupDataMaxLength
                && WriterUserDataMaxLength == other.WriterUserDataMaxLength
                && ReaderUserDataMaxLength == other.ReaderUserDataMaxLength
                && MaxPartitions == other.MaxPartitions
                && MaxPartitionCumulativeCharacters == other.MaxPartitionCumulativeCharacters
                && DefaultPartitionMatchesAll == other.DefaultPartitionMatchesAll
                && AllowNoPartitions == other.AllowNoPartitions
                && TypeCodeMaxSerializedLength == other.TypeCodeMaxSerializedLength
                && TypeObjectMaxSerializedLength == other.TypeObjectMaxSerializedLength
                && SerializedTypeObjectDynamicAllocationThreshold == other.SerializedTypeObjectDynamicAllocationThreshold
                && TypeObjectMaxDeserializedLength == other.TypeObjectMaxDeserializedLength
                && DeserializedTypeObjectDynamicAllocationThreshold == other.DeserializedTypeObjectDynamicAllocationThreshold
                && ContentfilterPropertyMaxLength == other.ContentfilterPropertyMaxLength
                && ChannelSeqMaxLength == other.ChannelSeqMaxLength
                && ChannelFilterExpressionMaxLength == other.ChannelFilterExpressionMaxLength
                && ParticipantPropertyListMaxLength == other.ParticipantPropertyListMaxLength
                && ParticipantPropertyStringMaxLength == other.ParticipantPropertyStringMaxLength
                && WriterPropertyListMaxLength == other.WriterPropertyListMaxLength
                && WriterPropertyStringMaxLength == other.WriterPropertyStringMaxLength
                && ReaderPropertyListMaxLength == other.ReaderPropertyListMaxLength
                && ReaderPropertyStringMaxLength == other.ReaderPropertyStringMaxLength
                && PluginInfoParameterMaxLength == other.PluginInfoParameterMaxLength
                && MaxEndpointGroups == other.MaxEndpointGroups
                && MaxEndpointGroupCumulativeCharacters == other.MaxEndpointGroupCumulativeCharacters
                && TransportInfoListMaxLength == other.TransportInfoListMaxLength
                && IgnoredEntityReplacement == other.IgnoredEntityReplacement
                && RemoteTopicQueryAllocation.Equals(other.RemoteTopicQueryAllocation)
                && RemoteTopicQueryHashBuckets == other.RemoteTopicQueryHashBuckets
                && WriterDataTagListMaxLength == other.WriterDataTagListMaxLength
                && WriterDataTagStringMaxLength == other.WriterDataTagStringMaxLength
                && ReaderDataTagListMaxLength == other.ReaderDataTagListMaxLength
                && ReaderDataTagStringMaxLength == other.ReaderDataTagStringMaxLength
                && ShmemRefTransferModeMaxSegments == other.ShmemRefTransferModeMaxSegments;
        }

        /// <summary>
        /// Created once, during type initialization, from a native struct that is initialized and
        /// finalized there, and the same instance is returned on every read. If CreateDefault
        /// throws, the type initializer fails, and later uses of the type throw
        /// TypeInitializationException. With always returns a new instance, so calling it on
        /// Default never changes this shared value.
        /// </summary>
        public static DomainParticipantResourceLimits Default { get; } = CreateDefault();
    }
}
