/*
 * Holds a field-for-field copy of the domain participant resource limits policy and moves values
 * between it and a DomainParticipantResourceLimitsQosPolicy object. Initialize sets every field to
 * a starting state. ToNative copies each plain member of a given policy object into this struct.
 * FromNative writes this struct's plain values back onto a policy object. Destroy releases the
 * nested allocation settings, and 18 members are nested AllocationSettings_tUnmanaged values that
 * receive the same call as the enclosing method; each method walks the members in declaration
 * order.
 */
using System;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Topics;
using Renlarex.Rpc;
using Renlarex.Types.Dynamic;
using Renlarex.Types;
using Renlarex.Config;
using Renlarex.Serialization;

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Implements INativeTopicType for the policy type. As a struct it is copied on assignment, so
    /// Initialize, ToNative and Destroy change only the instance they are called on, not earlier
    /// copies. Fields use the default sequential layout of C# structs, so their order fixes the
    /// struct's memory layout.
    /// </summary>
    public struct DomainParticipantResourceLimitsQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DomainParticipantResourceLimitsQosPolicy>
    {
        /// <summary>
        /// Nested allocation settings, one per kind of entity or resource. Each one is initialized,
        /// converted and destroyed only through its own methods, which every one of this struct's
        /// four methods calls once per member.
        /// </summary>
        private AllocationSettings_tUnmanaged local_writer_allocation;

        private AllocationSettings_tUnmanaged local_reader_allocation;
        private AllocationSettings_tUnmanaged local_publisher_allocation;
        private AllocationSettings_tUnmanaged local_subscriber_allocation;
        private AllocationSettings_tUnmanaged local_topic_allocation;
        private AllocationSettings_tUnmanaged remote_writer_allocation;
        private AllocationSettings_tUnmanaged remote_reader_allocation;
        private AllocationSettings_tUnmanaged remote_participant_allocation;
        private AllocationSettings_tUnmanaged matching_writer_reader_pair_allocation;
        private AllocationSettings_tUnmanaged matching_reader_writer_pair_allocation;
        private AllocationSettings_tUnmanaged ignored_entity_allocation;
        private AllocationSettings_tUnmanaged content_filtered_topic_allocation;
        private AllocationSettings_tUnmanaged content_filter_allocation;
        private AllocationSettings_tUnmanaged read_condition_allocation;
        private AllocationSettings_tUnmanaged query_condition_allocation;
        private AllocationSettings_tUnmanaged outstanding_asynchronous_sample_allocation;
        private AllocationSettings_tUnmanaged flow_controller_allocation;
        /// <summary>
        /// Plain int values, copied one-to-one in both directions and zeroed by Initialize. No
        /// range check is made here, so a zero or negative bucket count passes through unchanged.
        /// </summary>
        private int local_writer_hash_buckets;
        private int local_reader_hash_buckets;
        private int local_publisher_hash_buckets;
        private int local_subscriber_hash_buckets;
        private int local_topic_hash_buckets;
        private int remote_writer_hash_buckets;
        private int remote_reader_hash_buckets;
        private int remote_participant_hash_buckets;
        private int matching_writer_reader_pair_hash_buckets;
        private int matching_reader_writer_pair_hash_buckets;
        private int ignored_entity_hash_buckets;
        private int content_filtered_topic_hash_buckets;
        private int content_filter_hash_buckets;
        private int flow_controller_hash_buckets;
        /// <summary>
        /// From here down to the data tag lengths, the int limits follow the same one-to-one copy
        /// rule. The two byte flags below are the only members that change representation on the
        /// way through.
        /// </summary>
        private int max_gather_destinations;
        private int participant_user_data_max_length;
        private int inter_participant_data_max_length;
        private int topic_data_max_length;
        private int publisher_group_data_max_length;
        private int subscriber_group_data_max_length;
        private int writer_user_data_max_length;
        private int reader_user_data_max_length;
        private int max_partitions;
        private int max_partition_cumulative_characters;
        /// <summary>
        /// A boolean carried as a byte. FromNative turns any nonzero value into true and zero into
        /// false, while ToNative stores true as 1 and false as 0; for example, a raw value of 2
        /// reads back as true and is later written again as 1.
        /// </summary>
        private byte default_partition_matches_all;
        /// <summary>
        /// Same byte-for-boolean rule as default_partition_matches_all, with the same conversions
        /// in FromNative and ToNative.
        /// </summary>
        private byte allow_no_partitions;
        private int type_code_max_serialized_length;
        private int type_object_max_serialized_length;
        /// <summary>
        /// The thresholds are plain ints like the lengths around them, and nothing here compares a
        /// threshold with its matching max length.
        /// </summary>
        private int serialized_type_object_dynamic_allocation_threshold;
        private int type_object_max_deserialized_length;
        private int deserialized_type_object_dynamic_allocation_threshold;
        private int contentfilter_property_max_length;
        private int channel_seq_max_length;
        private int channel_filter_expression_max_length;
        private int participant_property_list_max_length;
        private int participant_property_string_max_length;
        private int writer_property_list_max_length;
        private int writer_property_string_max_length;
        private int reader_property_list_max_length;
        private int reader_property_string_max_length;
        private int plugin_info_parameter_max_length;
        private int max_endpoint_groups;
        private int max_endpoint_group_cumulative_characters;
        private int transport_info_list_max_length;
        /// <summary>
        /// Enum copied as it is in both directions. Initialize sets it to
        /// NO_REPLACEMENT_IGNORED_ENTITY_REPLACEMENT rather than default, so a fresh struct holds
        /// that named member whatever its number is.
        /// </summary>
        private DomainParticipantResourceLimitsIgnoredEntityReplacementKind ignored_entity_replacement_kind;
        /// <summary>
        /// Declared after the enum rather than with the other allocation members. Because every
        /// method follows declaration order, it is handled after ignored_entity_replacement_kind in
        /// each of them, and moving it would also change the sequential layout.
        /// </summary>
        private AllocationSettings_tUnmanaged remote_topic_query_allocation;
        private int remote_topic_query_hash_buckets;
        private int writer_data_tag_list_max_length;
        private int writer_data_tag_string_max_length;
        private int reader_data_tag_list_max_length;
        private int reader_data_tag_string_max_length;
        /// <summary>
        /// The only unsigned member. It is copied without conversion, so its full uint range is
        /// kept in both directions.
        /// </summary>
        private uint shmem_ref_transfer_mode_max_segments;

        /// <summary>
        /// Releases only the nested allocation settings. Plain fields are not touched, so the
        /// struct still holds its last limits and flags after this call.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            // When only optional members are to be released, the method does nothing, since no
            // member here is treated as optional. As a result, the nested Destroy calls below
            // always receive false.
            if (optionalsOnly)
            {
                return;
            }

            // Each of the eighteen allocation members is released in declaration order, ending
            // with remote_topic_query_allocation, which sits apart from the others in the field
            // list.
            this.local_writer_allocation.Destroy(optionalsOnly);

            this.local_reader_allocation.Destroy(optionalsOnly);
            this.local_publisher_allocation.Destroy(optionalsOnly);
            this.local_subscriber_allocation.Destroy(optionalsOnly);
            this.local_topic_allocation.Destroy(optionalsOnly);
            this.remote_writer_allocation.Destroy(optionalsOnly);
            this.remote_reader_allocation.Destroy(optionalsOnly);
            this.remote_participant_allocation.Destroy(optionalsOnly);
            this.matching_writer_reader_pair_allocation.Destroy(optionalsOnly);
            this.matching_reader_writer_pair_allocation.Destroy(optionalsOnly);
            this.ignored_entity_allocation.Destroy(optionalsOnly);
            this.content_filtered_topic_allocation.Destroy(optionalsOnly);
            this.content_filter_allocation.Destroy(optionalsOnly);
            this.read_condition_allocation.Destroy(optionalsOnly);
            this.query_condition_allocation.Destroy(optionalsOnly);
            this.outstanding_asynchronous_sample_allocation.Destroy(optionalsOnly);
            this.flow_controller_allocation.Destroy(optionalsOnly);
            // Any allocation member added to the struct needs a matching line here, or its nested
            // Destroy is never reached.
            this.remote_topic_query_allocation.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Writes this struct's values onto sample. Each nested allocation member gets its own
        /// FromNative call with the matching member of sample, and every plain member of sample is
        /// overwritten from the field of the same name. keysOnly is never consulted, so all members
        /// are handled, and the nested calls always pass false.
        /// </summary>
        public void FromNative(DomainParticipantResourceLimitsQosPolicy sample, bool keysOnly = false)
        {
            // Nested members are handed on in declaration order, interleaved with the plain ones
            // only where remote_topic_query_allocation appears. Their keysOnly argument is fixed
            // at false.
            this.local_writer_allocation.FromNative(sample.local_writer_allocation, false);

            this.local_reader_allocation.FromNative(sample.local_reader_allocation, false);
            this.local_publisher_allocation.FromNative(sample.local_publisher_allocation, false);
            this.local_subscriber_allocation.FromNative(sample.local_subscriber_allocation, false);
            this.local_topic_allocation.FromNative(sample.local_topic_allocation, false);
            this.remote_writer_allocation.FromNative(sample.remote_writer_allocation, false);
            this.remote_reader_allocation.FromNative(sample.remote_reader_allocation, false);
            this.remote_participant_allocation.FromNative(sample.remote_participant_allocation, false);
            this.matching_writer_reader_pair_allocation.FromNative(sample.matching_writer_reader_pair_allocation, false);
            this.matching_reader_writer_pair_allocation.FromNative(sample.matching_reader_writer_pair_allocation, false);
            this.ignored_entity_allocation.FromNative(sample.ignored_entity_allocation, false);
            this.content_filtered_topic_allocation.FromNative(sample.content_filtered_topic_allocation, false);
            this.content_filter_allocation.FromNative(sample.content_filter_allocation, false);
            this.read_condition_allocation.FromNative(sample.read_condition_allocation, false);
            this.query_condition_allocation.FromNative(sample.query_condition_allocation, false);
            this.outstanding_asynchronous_sample_allocation.FromNative(sample.outstanding_asynchronous_sample_allocation, false);
            this.flow_controller_allocation.FromNative(sample.flow_controller_allocation, false);
            // From here the assignments run from this struct to sample, so sample's previous
            // values for these members are replaced.
            sample.local_writer_hash_buckets = this.local_writer_hash_buckets;
            sample.local_reader_hash_buckets = this.local_reader_hash_buckets;
            sample.local_publisher_hash_buckets = this.local_publisher_hash_buckets;
            sample.local_subscriber_hash_buckets = this.local_subscriber_hash_buckets;
            sample.local_topic_hash_buckets = this.local_topic_hash_buckets;
            sample.remote_writer_hash_buckets = this.remote_writer_hash_buckets;
            sample.remote_reader_hash_buckets = this.remote_reader_hash_buckets;
            sample.remote_participant_hash_buckets = this.remote_participant_hash_buckets;
            sample.matching_writer_reader_pair_hash_buckets = this.matching_writer_reader_pair_hash_buckets;
            sample.matching_reader_writer_pair_hash_buckets = this.matching_reader_writer_pair_hash_buckets;
            sample.ignored_entity_hash_buckets = this.ignored_entity_hash_buckets;
            sample.content_filtered_topic_hash_buckets = this.content_filtered_topic_hash_buckets;
            sample.content_filter_hash_buckets = this.content_filter_hash_buckets;
            sample.flow_controller_hash_buckets = this.flow_controller_hash_buckets;
            sample.max_gather_destinations = this.max_gather_destinations;
            sample.participant_user_data_max_length = this.participant_user_data_max_length;
            sample.inter_participant_data_max_length = this.inter_participant_data_max_length;
            sample.topic_data_max_length = this.topic_data_max_length;
            sample.publisher_group_data_max_length = this.publisher_group_data_max_length;
            sample.subscriber_group_data_max_length = this.subscriber_group_data_max_length;
            sample.writer_user_data_max_length = this.writer_user_data_max_length;
            sample.reader_user_data_max_length = this.reader_user_data_max_length;
            sample.max_partitions = this.max_partitions;
            sample.max_partition_cumulative_characters = this.max_partition_cumulative_characters;
            // Convert.ToBoolean on a byte yields true for any nonzero value, so 1 and 255 both
            // give true and only 0 gives false.
            sample.default_partition_matches_all = System.Convert.ToBoolean(this.default_partition_matches_all);
            // Same byte-to-boolean rule as the line above.
            sample.allow_no_partitions = System.Convert.ToBoolean(this.allow_no_partitions);
            sample.type_code_max_serialized_length = this.type_code_max_serialized_length;
            sample.type_object_max_serialized_length = this.type_object_max_serialized_length;
            sample.serialized_type_object_dynamic_allocation_threshold = this.serialized_type_object_dynamic_allocation_threshold;
            sample.type_object_max_deserialized_length = this.type_object_max_deserialized_length;
            sample.deserialized_type_object_dynamic_allocation_threshold = this.deserialized_type_object_dynamic_allocation_threshold;
            sample.contentfilter_property_max_length = this.contentfilter_property_max_length;
            sample.channel_seq_max_length = this.channel_seq_max_length;
            sample.channel_filter_expression_max_length = this.channel_filter_expression_max_length;
            sample.participant_property_list_max_length = this.participant_property_list_max_length;
            sample.participant_property_string_max_length = this.participant_property_string_max_length;
            sample.writer_property_list_max_length = this.writer_property_list_max_length;
            sample.writer_property_string_max_length = this.writer_property_string_max_length;
            sample.reader_property_list_max_length = this.reader_property_list_max_length;
            sample.reader_property_string_max_length = this.reader_property_string_max_length;
            sample.plugin_info_parameter_max_length = this.plugin_info_parameter_max_length;
            sample.max_endpoint_groups = this.max_endpoint_groups;
            sample.max_endpoint_group_cumulative_characters = this.max_endpoint_group_cumulative_characters;
            sample.transport_info_list_max_length = this.transport_info_list_max_length;
            // The enum value is copied without validation, so any number stored in the field
            // reaches sample unchanged.
            sample.ignored_entity_replacement_kind = this.ignored_entity_replacement_kind;
            // Handled between plain members to match its place in the field list.
            this.remote_topic_query_allocation.FromNative(sample.remote_topic_query_allocation, false);
            sample.remote_topic_query_hash_buckets = this.remote_topic_query_hash_buckets;
            sample.writer_data_tag_list_max_length = this.writer_data_tag_list_max_length;
            sample.writer_data_tag_string_max_length = this.writer_data_tag_string_max_length;
            sample.reader_data_tag_list_max_length = this.reader_data_tag_list_max_length;
            sample.reader_data_tag_string_max_length = this.reader_data_tag_string_max_length;
            // Last member, copied uint to uint with no conversion.
            sample.shmem_ref_transfer_mode_max_segments = this.shmem_ref_transfer_mode_max_segments;
        }

        /// <summary>
        /// Puts the struct into its starting state. Each nested allocation member receives
        /// Initialize with the same two flags, and every plain member is reset. No Destroy call is
        /// made here, so whatever the nested members held before is not released by this method.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // allocatePointers and allocateMemory are passed through unchanged. This struct does
            // not act on them itself, because none of its plain fields needs allocation.
            this.local_writer_allocation.Initialize(allocatePointers, allocateMemory);

            this.local_reader_allocation.Initialize(allocatePointers, allocateMemory);
            this.local_publisher_allocation.Initialize(allocatePointers, allocateMemory);
            this.local_subscriber_allocation.Initialize(allocatePointers, allocateMemory);
            this.local_topic_allocation.Initialize(allocatePointers, allocateMemory);
            this.remote_writer_allocation.Initialize(allocatePointers, allocateMemory);
            this.remote_reader_allocation.Initialize(allocatePointers, allocateMemory);
            this.remote_participant_allocation.Initialize(allocatePointers, allocateMemory);
            this.matching_writer_reader_pair_allocation.Initialize(allocatePointers, allocateMemory);
            this.matching_reader_writer_pair_allocation.Initialize(allocatePointers, allocateMemory);
            this.ignored_entity_allocation.Initialize(allocatePointers, allocateMemory);
            this.content_filtered_topic_allocation.Initialize(allocatePointers, allocateMemory);
            this.content_filter_allocation.Initialize(allocatePointers, allocateMemory);
            this.read_condition_allocation.Initialize(allocatePointers, allocateMemory);
            this.query_condition_allocation.Initialize(allocatePointers, allocateMemory);
            this.outstanding_asynchronous_sample_allocation.Initialize(allocatePointers, allocateMemory);
            this.flow_controller_allocation.Initialize(allocatePointers, allocateMemory);
            // Plain ints go to 0 through default, so every bucket count and limit reads 0 until
            // ToNative fills it.
            this.local_writer_hash_buckets = default;
            this.local_reader_hash_buckets = default;
            this.local_publisher_hash_buckets = default;
            this.local_subscriber_hash_buckets = default;
            this.local_topic_hash_buckets = default;
            this.remote_writer_hash_buckets = default;
            this.remote_reader_hash_buckets = default;
            this.remote_participant_hash_buckets = default;
            this.matching_writer_reader_pair_hash_buckets = default;
            this.matching_reader_writer_pair_hash_buckets = default;
            this.ignored_entity_hash_buckets = default;
            this.content_filtered_topic_hash_buckets = default;
            this.content_filter_hash_buckets = default;
            this.flow_controller_hash_buckets = default;
            this.max_gather_destinations = default;
            this.participant_user_data_max_length = default;
            this.inter_participant_data_max_length = default;
            this.topic_data_max_length = default;
            this.publisher_group_data_max_length = default;
            this.subscriber_group_data_max_length = default;
            this.writer_user_data_max_length = default;
            this.reader_user_data_max_length = default;
            this.max_partitions = default;
            this.max_partition_cumulative_characters = default;
            // Both byte flags go to 0, which FromNative later turns into false.
            this.default_partition_matches_all = default;
            this.allow_no_partitions = default;
            this.type_code_max_serialized_length = default;
            this.type_object_max_serialized_length = default;
            this.serialized_type_object_dynamic_allocation_threshold = default;
            this.type_object_max_deserialized_length = default;
            this.deserialized_type_object_dynamic_allocation_threshold = default;
            this.contentfilter_property_max_length = default;
            this.channel_seq_max_length = default;
            this.channel_filter_expression_max_length = default;
            this.participant_property_list_max_length = default;
            this.participant_property_string_max_length = default;
            this.writer_property_list_max_length = default;
            this.writer_property_string_max_length = default;
            this.reader_property_list_max_length = default;
            this.reader_property_string_max_length = default;
            this.plugin_info_parameter_max_length = default;
            this.max_endpoint_groups = default;
            this.max_endpoint_group_cumulative_characters = default;
            this.transport_info_list_max_length = default;
            // The only plain member not reset with default; it takes a named enum member instead.
            this.ignored_entity_replacement_kind = DomainParticipantResourceLimitsIgnoredEntityReplacementKind.NO_REPLACEMENT_IGNORED_ENTITY_REPLACEMENT;
            // Initialized after the enum, matching its declaration position.
            this.remote_topic_query_allocation.Initialize(allocatePointers, allocateMemory);
            this.remote_topic_query_hash_buckets = default;
            this.writer_data_tag_list_max_length = default;
            this.writer_data_tag_string_max_length = default;
            this.reader_data_tag_list_max_length = default;
            this.reader_data_tag_string_max_length = default;
            // The uint count is zeroed last, completing the reset of every plain field.
            this.shmem_ref_transfer_mode_max_segments = default;
        }

        /// <summary>
        /// Fills this struct from sample. Each plain member is read from sample into the field of
        /// the same name, and each nested allocation member calls its own ToNative with sample's
        /// matching member. sample's plain members are only read, never assigned. keysOnly is
        /// ignored, and the nested calls always get false.
        /// </summary>
        public void ToNative(DomainParticipantResourceLimitsQosPolicy sample, bool keysOnly = false)
        {
            // Nested members go first in declaration order, before any plain field is read.
            this.local_writer_allocation.ToNative(sample.local_writer_allocation, false);

            this.local_reader_allocation.ToNative(sample.local_reader_allocation, false);
            this.local_publisher_allocation.ToNative(sample.local_publisher_allocation, false);
            this.local_subscriber_allocation.ToNative(sample.local_subscriber_allocation, false);
            this.local_topic_allocation.ToNative(sample.local_topic_allocation, false);
            this.remote_writer_allocation.ToNative(sample.remote_writer_allocation, false);
            this.remote_reader_allocation.ToNative(sample.remote_reader_allocation, false);
            this.remote_participant_allocation.ToNative(sample.remote_participant_allocation, false);
            this.matching_writer_reader_pair_allocation.ToNative(sample.matching_writer_reader_pair_allocation, false);
            this.matching_reader_writer_pair_allocation.ToNative(sample.matching_reader_writer_pair_allocation, false);
            this.ignored_entity_allocation.ToNative(sample.ignored_entity_allocation, false);
            this.content_filtered_topic_allocation.ToNative(sample.content_filtered_topic_allocation, false);
            this.content_filter_allocation.ToNative(sample.content_filter_allocation, false);
            this.read_condition_allocation.ToNative(sample.read_condition_allocation, false);
            this.query_condition_allocation.ToNative(sample.query_condition_allocation, false);
            this.outstanding_asynchronous_sample_allocation.ToNative(sample.outstanding_asynchronous_sample_allocation, false);
            this.flow_controller_allocation.ToNative(sample.flow_controller_allocation, false);
            // Every plain field is overwritten, so values set earlier by Initialize are replaced.
            this.local_writer_hash_buckets = sample.local_writer_hash_buckets;
            this.local_reader_hash_buckets = sample.local_reader_hash_buckets;
            this.local_publisher_hash_buckets = sample.local_publisher_hash_buckets;
            this.local_subscriber_hash_buckets = sample.local_subscriber_hash_buckets;
            this.local_topic_hash_buckets = sample.local_topic_hash_buckets;
            this.remote_writer_hash_buckets = sample.remote_writer_hash_buckets;
            this.remote_reader_hash_buckets = sample.remote_reader_hash_buckets;
            this.remote_participant_hash_buckets = sample.remote_participant_hash_buckets;
            this.matching_writer_reader_pair_hash_buckets = sample.matching_writer_reader_pair_hash_buckets;
            this.matching_reader_writer_pair_hash_buckets = sample.matching_reader_writer_pair_hash_buckets;
            this.ignored_entity_hash_buckets = sample.ignored_entity_hash_buckets;
            this.content_filtered_topic_hash_buckets = sample.content_filtered_topic_hash_buckets;
            this.content_filter_hash_buckets = sample.content_filter_hash_buckets;
            this.flow_controller_hash_buckets = sample.flow_controller_hash_buckets;
            this.max_gather_destinations = sample.max_gather_destinations;
            this.participant_user_data_max_length = sample.participant_user_data_max_length;
            this.inter_participant_data_max_length = sample.inter_participant_data_max_length;
            this.topic_data_max_length = sample.topic_data_max_length;
            this.publisher_group_data_max_length = sample.publisher_group_data_max_length;
            this.subscriber_group_data_max_length = sample.subscriber_group_data_max_length;
            this.writer_user_data_max_length = sample.writer_user_data_max_length;
            this.reader_user_data_max_length = sample.reader_user_data_max_length;
            this.max_partitions = sample.max_partitions;
            this.max_partition_cumulative_characters = sample.max_partition_cumulative_characters;
            // Convert.ToByte on a bool gives 1 for true and 0 for false, so those are the only
            // byte values this method ever stores here.
            this.default_partition_matches_all = System.Convert.ToByte(sample.default_partition_matches_all);
            // Same conversion as the line above, giving 1 or 0.
            this.allow_no_partitions = System.Convert.ToByte(sample.allow_no_partitions);
            this.type_code_max_serialized_length = sample.type_code_max_serialized_length;
            this.type_object_max_serialized_length = sample.type_object_max_serialized_length;
            this.serialized_type_object_dynamic_allocation_threshold = sample.serialized_type_object_dynamic_allocation_threshold;
            this.type_object_max_deserialized_length = sample.type_object_max_deserialized_length;
            this.deserialized_type_object_dynamic_allocation_threshold = sample.deserialized_type_object_dynamic_allocation_threshold;
            this.contentfilter_property_max_length = sample.contentfilter_property_max_length;
            this.channel_seq_max_length = sample.channel_seq_max_length;
            this.channel_filter_expression_max_length = sample.channel_filter_expression_max_length;
            this.participant_property_list_max_length = sample.participant_property_list_max_length;
            this.participant_property_string_max_length = sample.participant_property_string_max_length;
            this.writer_property_list_max_length = sample.writer_property_list_max_length;
            this.writer_property_string_max_length = sample.writer_property_string_max_length;
            this.reader_property_list_max_length = sample.reader_property_list_max_length;
            this.reader_property_string_max_length = sample.reader_property_string_max_length;
            this.plugin_info_parameter_max_length = sample.plugin_info_parameter_max_length;
            this.max_endpoint_groups = sample.max_endpoint_groups;
            this.max_endpoint_group_cumulative_characters = sample.max_endpoint_group_cumulative_characters;
            this.transport_info_list_max_length = sample.transport_info_list_max_length;
            // Copied as it is, so whatever enum number sample holds ends up in this struct,
            // including values that name no member.
            this.ignored_entity_replacement_kind = sample.ignored_entity_replacement_kind;
            // Positioned to match declaration order, as in the other three methods.
            this.remote_topic_query_allocation.ToNative(sample.remote_topic_query_allocation, false);
            this.remote_topic_query_hash_buckets = sample.remote_topic_query_hash_buckets;
            this.writer_data_tag_list_max_length = sample.writer_data_tag_list_max_length;
            this.writer_data_tag_string_max_length = sample.writer_data_tag_string_max_length;
            this.reader_data_tag_list_max_length = sample.reader_data_tag_list_max_length;
            this.reader_data_tag_string_max_length = sample.reader_data_tag_string_max_length;
            // Last member. After this line, every plain field of the struct holds sample's value.
            this.shmem_ref_transfer_mode_max_segments = sample.shmem_ref_transfer_mode_max_segments;
        }
    }

}
