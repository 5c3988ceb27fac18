/*
 * Holds a set of resource-limit settings for a domain participant as one value object that can be
 * copied, compared, hashed and turned into text. There are three ways to build it: the
 * parameterless constructor gives allocation objects and a replacement kind, the all-arguments
 * constructor takes every value from the caller, and the copy constructor (which Clone uses)
 * rebuilds each allocation through the AllocationSettings_t copy constructor. Equals and
 * GetHashCode go over the same properties in the same order, so two instances that compare equal
 * also hash alike. Any new property has to be added to all three constructors, Equals and
 * GetHashCode to keep that true. Text output is handed off to a shared support object.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    /// <summary>
    /// Mutable settings class: every property has a public setter, so an instance used as a
    /// dictionary key or stored in a hash set must not change afterwards, because both equality and
    /// the hash code depend on all of its properties. It implements IEquatable for typed
    /// comparison, overrides the object Equals and GetHashCode to match it, and implements
    /// ICloneable through the copy constructor. No setter checks its value, so negative limits,
    /// zero bucket counts and null allocation objects are all accepted as given.
    /// </summary>
    public class DomainParticipantResourceLimitsQosPolicy: IDataTransportType, ICloneable, IEquatable<DomainParticipantResourceLimitsQosPolicy> 
    {
        /// <summary>
        /// First of the AllocationSettings_t properties; the others follow down to
        /// flow_controller_allocation, and remote_topic_query_allocation comes later. The
        /// parameterless constructor gives each one a fresh AllocationSettings_t, and the copy
        /// constructor builds each one from the source's matching property. Equals calls Equals on
        /// this instance's value for each of them, so they must be set before two instances are
        /// compared.
        /// </summary>
        public AllocationSettings_t local_writer_allocation { get; set; }
    
        public AllocationSettings_t local_reader_allocation { get; set; }
    
        public AllocationSettings_t local_publisher_allocation { get; set; }
    
        public AllocationSettings_t local_subscriber_allocation { get; set; }
    
        public AllocationSettings_t local_topic_allocation { get; set; }
    
        public AllocationSettings_t remote_writer_allocation { get; set; }
    
        public AllocationSettings_t remote_reader_allocation { get; set; }
    
        public AllocationSettings_t remote_participant_allocation { get; set; }
    
        public AllocationSettings_t matching_writer_reader_pair_allocation { get; set; }
    
        public AllocationSettings_t matching_reader_writer_pair_allocation { get; set; }
    
        public AllocationSettings_t ignored_entity_allocation { get; set; }
    
        public AllocationSettings_t content_filtered_topic_allocation { get; set; }
    
        public AllocationSettings_t content_filter_allocation { get; set; }
    
        public AllocationSettings_t read_condition_allocation { get; set; }
    
        public AllocationSettings_t query_condition_allocation { get; set; }
    
        public AllocationSettings_t outstanding_asynchronous_sample_allocation { get; set; }
    
        /// <summary>
        /// Last allocation property of the first group. The next allocation property,
        /// remote_topic_query_allocation, sits after the replacement kind, yet it is treated the
        /// same way in every constructor, in Equals and in GetHashCode.
        /// </summary>
        public AllocationSettings_t flow_controller_allocation { get; set; }
    
        /// <summary>
        /// First of the int bucket counts. The parameterless constructor doesn't assign them, so
        /// they start at 0. Nothing here requires them to be positive or a power of two; a value is
        /// stored, copied, compared and hashed exactly as set.
        /// </summary>
        public int local_writer_hash_buckets { get; set; }
    
        public int local_reader_hash_buckets { get; set; }
    
        public int local_publisher_hash_buckets { get; set; }
    
        public int local_subscriber_hash_buckets { get; set; }
    
        public int local_topic_hash_buckets { get; set; }
    
        public int remote_writer_hash_buckets { get; set; }
    
        public int remote_reader_hash_buckets { get; set; }
    
        public int remote_participant_hash_buckets { get; set; }
    
        public int matching_writer_reader_pair_hash_buckets { get; set; }
    
        public int matching_reader_writer_pair_hash_buckets { get; set; }
    
        public int ignored_entity_hash_buckets { get; set; }
    
        public int content_filtered_topic_hash_buckets { get; set; }
    
        public int content_filter_hash_buckets { get; set; }
    
        /// <summary>
        /// Last bucket count in this group; remote_topic_query_hash_buckets is declared further
        /// down, next to its allocation property.
        /// </summary>
        public int flow_controller_hash_buckets { get; set; }
    
        /// <summary>
        /// Plain int with no range check. Like every other int property here it is 0 after the
        /// parameterless constructor and goes into Equals and GetHashCode by its value.
        /// </summary>
        public int max_gather_destinations { get; set; }
    
        /// <summary>
        /// First of the data length limits, which run down to reader_user_data_max_length. Each is
        /// an int with no lower bound, so a negative value is kept as is, and the class itself
        /// never checks one limit against another.
        /// </summary>
        public int participant_user_data_max_length { get; set; }
    
        public int inter_participant_data_max_length { get; set; }
    
        public int topic_data_max_length { get; set; }
    
        public int publisher_group_data_max_length { get; set; }
    
        public int subscriber_group_data_max_length { get; set; }
    
        public int writer_user_data_max_length { get; set; }
    
        public int reader_user_data_max_length { get; set; }
    
        /// <summary>
        /// This and max_partition_cumulative_characters are separate ints that nothing here ties
        /// together. Setting one doesn't change or check the other, and Equals compares them one at
        /// a time.
        /// </summary>
        public int max_partitions { get; set; }
    
        public int max_partition_cumulative_characters { get; set; }
    
        /// <summary>
        /// Bools default to false after the parameterless constructor. Both partition flags are
        /// compared and hashed like any other property, so instances that differ only in one of
        /// them are unequal.
        /// </summary>
        public bool default_partition_matches_all { get; set; }
    
        public bool allow_no_partitions { get; set; }
    
        /// <summary>
        /// Serialized and deserialized limits come in pairs with matching dynamic allocation
        /// thresholds. The class doesn't require a threshold to be at or below its maximum, so any
        /// combination of values is stored as given.
        /// </summary>
        public int type_code_max_serialized_length { get; set; }
    
        public int type_object_max_serialized_length { get; set; }
    
        /// <summary>
        /// Threshold paired with type_object_max_serialized_length. Both are plain ints with no
        /// checked relation between them.
        /// </summary>
        public int serialized_type_object_dynamic_allocation_threshold { get; set; }
    
        public int type_object_max_deserialized_length { get; set; }
    
        /// <summary>
        /// Deserialized counterpart of the threshold above, again just stored, copied, compared and
        /// hashed.
        /// </summary>
        public int deserialized_type_object_dynamic_allocation_threshold { get; set; }
    
        /// <summary>
        /// Content filter and channel length limits; each is an independent int that defaults to 0.
        /// </summary>
        public int contentfilter_property_max_length { get; set; }
    
        public int channel_seq_max_length { get; set; }
    
        public int channel_filter_expression_max_length { get; set; }
    
        /// <summary>
        /// Start of the list and string length pairs for participant, writer and reader properties.
        /// Each pair is two separate ints with no link enforced between the list length and the
        /// string length.
        /// </summary>
        public int participant_property_list_max_length { get; set; }
    
        public int participant_property_string_max_length { get; set; }
    
        public int writer_property_list_max_length { get; set; }
    
        public int writer_property_string_max_length { get; set; }
    
        public int reader_property_list_max_length { get; set; }
    
        public int reader_property_string_max_length { get; set; }
    
        /// <summary>
        /// Plain int limit with the same handling as the property length limits above it.
        /// </summary>
        public int plugin_info_parameter_max_length { get; set; }
    
        /// <summary>
        /// Endpoint group count and its cumulative character limit are independent ints, handled
        /// like the partition pair.
        /// </summary>
        public int max_endpoint_groups { get; set; }
    
        public int max_endpoint_group_cumulative_characters { get; set; }
    
        /// <summary>
        /// Last int limit before the replacement kind; it is 0 after the parameterless constructor.
        /// </summary>
        public int transport_info_list_max_length { get; set; }
    
        /// <summary>
        /// Enum setting. The parameterless constructor sets it to
        /// NO_REPLACEMENT_IGNORED_ENTITY_REPLACEMENT, while the copy constructor's early return on
        /// null leaves it at the enum's default value. Equals compares it through the enum's
        /// Equals, and GetHashCode adds it like the other values.
        /// </summary>
        public DomainParticipantResourceLimitsIgnoredEntityReplacementKind ignored_entity_replacement_kind { get; set; }
    
        /// <summary>
        /// Allocation property declared apart from the first group. Both the parameterless
        /// constructor and the copy constructor still give it its own AllocationSettings_t.
        /// </summary>
        public AllocationSettings_t remote_topic_query_allocation { get; set; }
    
        /// <summary>
        /// Bucket count that goes with remote_topic_query_allocation. Like the other counts it
        /// starts at 0 and is not checked.
        /// </summary>
        public int remote_topic_query_hash_buckets { get; set; }
    
        /// <summary>
        /// Data tag list and string length limits for writers and readers, four independent ints
        /// handled like the property length pairs.
        /// </summary>
        public int writer_data_tag_list_max_length { get; set; }
    
        public int writer_data_tag_string_max_length { get; set; }
    
        public int reader_data_tag_list_max_length { get; set; }
    
        public int reader_data_tag_string_max_length { get; set; }
    
        /// <summary>
        /// Only unsigned property, so it can't hold a negative value. The parameterless constructor
        /// leaves it at 0, and the all-arguments and copy constructors take it unchanged.
        /// </summary>
        public uint shmem_ref_transfer_mode_max_segments { get; set; }
    
        /// <summary>
        /// Builds a default instance: every allocation property gets a new AllocationSettings_t and
        /// the replacement kind gets an explicit value. Every int, bool and uint is left at its
        /// language default (0 or false). Two instances built this way are equal only if
        /// AllocationSettings_t's Equals treats two freshly built instances as equal, because those
        /// are the only values not fixed by the language.
        /// </summary>
        public DomainParticipantResourceLimitsQosPolicy()
        {
    
            // Allocating here means a default-built instance can go straight into Equals, which
            // calls Equals on these properties without a null check.
            local_writer_allocation = new AllocationSettings_t();
            local_reader_allocation = new AllocationSettings_t();
            local_publisher_allocation = new AllocationSettings_t();
            local_subscriber_allocation = new AllocationSettings_t();
            local_topic_allocation = new AllocationSettings_t();
            remote_writer_allocation = new AllocationSettings_t();
            remote_reader_allocation = new AllocationSettings_t();
            remote_participant_allocation = new AllocationSettings_t();
            matching_writer_reader_pair_allocation = new AllocationSettings_t();
            matching_reader_writer_pair_allocation = new AllocationSettings_t();
            ignored_entity_allocation = new AllocationSettings_t();
            content_filtered_topic_allocation = new AllocationSettings_t();
            content_filter_allocation = new AllocationSettings_t();
            read_condition_allocation = new AllocationSettings_t();
            query_condition_allocation = new AllocationSettings_t();
            outstanding_asynchronous_sample_allocation = new AllocationSettings_t();
            flow_controller_allocation = new AllocationSettings_t();
            // Set explicitly rather than left at the enum's default value, so a default-built
            // instance always starts with NO_REPLACEMENT_IGNORED_ENTITY_REPLACEMENT.
            ignored_entity_replacement_kind = DomainParticipantResourceLimitsIgnoredEntityReplacementKind.NO_REPLACEMENT_IGNORED_ENTITY_REPLACEMENT;
            // Allocated last because it is declared after the replacement kind, but it gets the
            // same treatment as the allocation properties above.
            remote_topic_query_allocation = new AllocationSettings_t();
        }
    
        /// <summary>
        /// Sets every property from a matching argument, in declaration order. No argument is
        /// checked or normalized, so whatever the caller passes, including negative limits, is what
        /// Equals, GetHashCode and ToString later see. For example, passing max_partitions = -1
        /// stores -1.
        /// </summary>
        public DomainParticipantResourceLimitsQosPolicy(AllocationSettings_t local_writer_allocation,AllocationSettings_t local_reader_allocation,AllocationSettings_t local_publisher_allocation,AllocationSettings_t local_subscriber_allocation,AllocationSettings_t local_topic_allocation,AllocationSettings_t remote_writer_allocation,AllocationSettings_t remote_reader_allocation,AllocationSettings_t remote_participant_allocation,AllocationSettings_t matching_writer_reader_pair_allocation,AllocationSettings_t matching_reader_writer_pair_allocation,AllocationSettings_t ignored_entity_allocation,AllocationSettings_t content_filtered_topic_allocation,AllocationSettings_t content_filter_allocation,AllocationSettings_t read_condition_allocation,AllocationSettings_t query_condition_allocation,AllocationSettings_t outstanding_asynchronous_sample_allocation,AllocationSettings_t flow_controller_allocation,int local_writer_hash_buckets,int local_reader_hash_buckets,int local_publisher_hash_buckets,int local_subscriber_hash_buckets,int local_topic_hash_buckets,int remote_writer_hash_buckets,int remote_reader_hash_buckets,int remote_participant_hash_buckets,int matching_writer_reader_pair_hash_buckets,int matching_reader_writer_pair_hash_buckets,int ignored_entity_hash_buckets,int content_filtered_topic_hash_buckets,int content_filter_hash_buckets,int flow_controller_hash_buckets,int max_gather_destinations,int participant_user_data_max_length,int inter_participant_data_max_length,int topic_data_max_length,int publisher_group_data_max_length,int subscriber_group_data_max_length,int writer_user_data_max_length,int reader_user_data_max_length,int max_partitions,int max_partition_cumulative_characters,bool default_partition_matches_all,bool allow_no_partitions,int type_code_max_serialized_length,int type_object_max_serialized_length,int serialized_type_object_dynamic_allocation_threshold,int type_object_max_deserialized_length,int deserialized_type_object_dynamic_allocation_threshold,int contentfilter_property_max_length,int channel_seq_max_length,int channel_filter_expression_max_length,int participant_property_list_max_length,int participant_property_string_max_length,int writer_property_list_max_length,int writer_property_string_max_length,int reader_property_list_max_length,int reader_property_string_max_length,int plugin_info_parameter_max_length,int max_endpoint_groups,int max_endpoint_group_cumulative_characters,int transport_info_list_max_length,DomainParticipantResourceLimitsIgnoredEntityReplacementKind ignored_entity_replacement_kind,AllocationSettings_t remote_topic_query_allocation,int remote_topic_query_hash_buckets,int writer_data_tag_list_max_length,int writer_data_tag_string_max_length,int reader_data_tag_list_max_length,int reader_data_tag_string_max_length,uint shmem_ref_transfer_mode_max_segments)
        {
    
            // Allocation arguments are assigned as given, not passed through the
            // AllocationSettings_t copy constructor the way the copy constructor does. The new
            // instance holds whatever allocation values the caller supplied.
            this.local_writer_allocation = local_writer_allocation;
            this.local_reader_allocation = local_reader_allocation;
            this.local_publisher_allocation = local_publisher_allocation;
            this.local_subscriber_allocation = local_subscriber_allocation;
            this.local_topic_allocation = local_topic_allocation;
            this.remote_writer_allocation = remote_writer_allocation;
            this.remote_reader_allocation = remote_reader_allocation;
            this.remote_participant_allocation = remote_participant_allocation;
            this.matching_writer_reader_pair_allocation = matching_writer_reader_pair_allocation;
            this.matching_reader_writer_pair_allocation = matching_reader_writer_pair_allocation;
            this.ignored_entity_allocation = ignored_entity_allocation;
            this.content_filtered_topic_allocation = content_filtered_topic_allocation;
            this.content_filter_allocation = content_filter_allocation;
            this.read_condition_allocation = read_condition_allocation;
            this.query_condition_allocation = query_condition_allocation;
            this.outstanding_asynchronous_sample_allocation = outstanding_asynchronous_sample_allocation;
            this.flow_controller_allocation = flow_controller_allocation;
            // Bucket counts and later scalars are copied straight from the arguments. Because the
            // parameters share the property names, the this. prefix is what makes each line write
            // the property rather than the parameter.
            this.local_writer_hash_buckets = local_writer_hash_buckets;
            this.local_reader_hash_buckets = local_reader_hash_buckets;
            this.local_publisher_hash_buckets = local_publisher_hash_buckets;
            this.local_subscriber_hash_buckets = local_subscriber_hash_buckets;
            this.local_topic_hash_buckets = local_topic_hash_buckets;
            this.remote_writer_hash_buckets = remote_writer_hash_buckets;
            this.remote_reader_hash_buckets = remote_reader_hash_buckets;
            this.remote_participant_hash_buckets = remote_participant_hash_buckets;
            this.matching_writer_reader_pair_hash_buckets = matching_writer_reader_pair_hash_buckets;
            this.matching_reader_writer_pair_hash_buckets = matching_reader_writer_pair_hash_buckets;
            this.ignored_entity_hash_buckets = ignored_entity_hash_buckets;
            this.content_filtered_topic_hash_buckets = content_filtered_topic_hash_buckets;
            this.content_filter_hash_buckets = content_filter_hash_buckets;
            this.flow_controller_hash_buckets = flow_controller_hash_buckets;
            this.max_gather_destinations = max_gather_destinations;
            this.participant_user_data_max_length = participant_user_data_max_length;
            this.inter_participant_data_max_length = inter_participant_data_max_length;
            this.topic_data_max_length = topic_data_max_length;
            this.publisher_group_data_max_length = publisher_group_data_max_length;
            this.subscriber_group_data_max_length = subscriber_group_data_max_length;
            this.writer_user_data_max_length = writer_user_data_max_length;
            this.reader_user_data_max_length = reader_user_data_max_length;
            this.max_partitions = max_partitions;
            this.max_partition_cumulative_characters = max_partition_cumulative_characters;
            // The two partition flags arrive as bools and are stored unchanged.
            this.default_partition_matches_all = default_partition_matches_all;
            this.allow_no_partitions = allow_no_partitions;
            this.type_code_max_serialized_length = type_code_max_serialized_length;
            this.type_object_max_serialized_length = type_object_max_serialized_length;
            this.serialized_type_object_dynamic_allocation_threshold = serialized_type_object_dynamic_allocation_threshold;
            this.type_object_max_deserialized_length = type_object_max_deserialized_length;
            this.deserialized_type_object_dynamic_allocation_threshold = deserialized_type_object_dynamic_allocation_threshold;
            this.contentfilter_property_max_length = contentfilter_property_max_length;
            this.channel_seq_max_length = channel_seq_max_length;
            this.channel_filter_expression_max_length = channel_filter_expression_max_length;
            this.participant_property_list_max_length = participant_property_list_max_length;
            this.participant_property_string_max_length = participant_property_string_max_length;
            this.writer_property_list_max_length = writer_property_list_max_length;
            this.writer_property_string_max_length = writer_property_string_max_length;
            this.reader_property_list_max_length = reader_property_list_max_length;
            this.reader_property_string_max_length = reader_property_string_max_length;
            this.plugin_info_parameter_max_length = plugin_info_parameter_max_length;
            this.max_endpoint_groups = max_endpoint_groups;
            this.max_endpoint_group_cumulative_characters = max_endpoint_group_cumulative_characters;
            this.transport_info_list_max_length = transport_info_list_max_length;
            // The replacement kind is taken as passed, so this constructor doesn't apply the value
            // the parameterless constructor picks.
            this.ignored_entity_replacement_kind = ignored_entity_replacement_kind;
            // Assigned like the other allocation arguments, with no copy made.
            this.remote_topic_query_allocation = remote_topic_query_allocation;
            this.remote_topic_query_hash_buckets = remote_topic_query_hash_buckets;
            this.writer_data_tag_list_max_length = writer_data_tag_list_max_length;
            this.writer_data_tag_string_max_length = writer_data_tag_string_max_length;
            this.reader_data_tag_list_max_length = reader_data_tag_list_max_length;
            this.reader_data_tag_string_max_length = reader_data_tag_string_max_length;
            // Last assignment, the only one that takes a uint. Every property is now set, so the
            // instance is complete once this constructor returns.
            this.shmem_ref_transfer_mode_max_segments = shmem_ref_transfer_mode_max_segments;
        }
    
        /// <summary>
        /// Copy constructor that both Clone and callers use. It gives the new instance its own
        /// AllocationSettings_t objects, built from the source's, and copies every int, bool, uint
        /// and enum by value. If the source has a null allocation property, what happens depends on
        /// the AllocationSettings_t copy constructor.
        /// </summary>
        public DomainParticipantResourceLimitsQosPolicy(DomainParticipantResourceLimitsQosPolicy other)
        {
    
            // Passing null gives an instance that has no allocation objects assigned, because this
            // constructor doesn't chain to the parameterless one. Every scalar stays 0 or false,
            // and the replacement kind keeps its enum default value.
            if (other == null) {
                // Leaves before any property is touched, so none of the copy lines below run for a
                // null source.
                return;
            }    
            // Each allocation property is rebuilt through the AllocationSettings_t copy
            // constructor, so the copy doesn't hold the source's allocation objects and setting
            // them on one instance doesn't affect the other.
            local_writer_allocation = new AllocationSettings_t(other.local_writer_allocation);
            local_reader_allocation = new AllocationSettings_t(other.local_reader_allocation);
            local_publisher_allocation = new AllocationSettings_t(other.local_publisher_allocation);
            local_subscriber_allocation = new AllocationSettings_t(other.local_subscriber_allocation);
            local_topic_allocation = new AllocationSettings_t(other.local_topic_allocation);
            remote_writer_allocation = new AllocationSettings_t(other.remote_writer_allocation);
            remote_reader_allocation = new AllocationSettings_t(other.remote_reader_allocation);
            remote_participant_allocation = new AllocationSettings_t(other.remote_participant_allocation);
            matching_writer_reader_pair_allocation = new AllocationSettings_t(other.matching_writer_reader_pair_allocation);
            matching_reader_writer_pair_allocation = new AllocationSettings_t(other.matching_reader_writer_pair_allocation);
            ignored_entity_allocation = new AllocationSettings_t(other.ignored_entity_allocation);
            content_filtered_topic_allocation = new AllocationSettings_t(other.content_filtered_topic_allocation);
            content_filter_allocation = new AllocationSettings_t(other.content_filter_allocation);
            read_condition_allocation = new AllocationSettings_t(other.read_condition_allocation);
            query_condition_allocation = new AllocationSettings_t(other.query_condition_allocation);
            outstanding_asynchronous_sample_allocation = new AllocationSettings_t(other.outstanding_asynchronous_sample_allocation);
            flow_controller_allocation = new AllocationSettings_t(other.flow_controller_allocation);
            // From here on, values are copied directly, since ints, bools, the enum and the uint
            // are value types.
            local_writer_hash_buckets = other.local_writer_hash_buckets;
            local_reader_hash_buckets = other.local_reader_hash_buckets;
            local_publisher_hash_buckets = other.local_publisher_hash_buckets;
            local_subscriber_hash_buckets = other.local_subscriber_hash_buckets;
            local_topic_hash_buckets = other.local_topic_hash_buckets;
            remote_writer_hash_buckets = other.remote_writer_hash_buckets;
            remote_reader_hash_buckets = other.remote_reader_hash_buckets;
            remote_participant_hash_buckets = other.remote_participant_hash_buckets;
            matching_writer_reader_pair_hash_buckets = other.matching_writer_reader_pair_hash_buckets;
            matching_reader_writer_pair_hash_buckets = other.matching_reader_writer_pair_hash_buckets;
            ignored_entity_hash_buckets = other.ignored_entity_hash_buckets;
            content_filtered_topic_hash_buckets = other.content_filtered_topic_hash_buckets;
            content_filter_hash_buckets = other.content_filter_hash_buckets;
            flow_controller_hash_buckets = other.flow_controller_hash_buckets;
            max_gather_destinations = other.max_gather_destinations;
            participant_user_data_max_length = other.participant_user_data_max_length;
            inter_participant_data_max_length = other.inter_participant_data_max_length;
            topic_data_max_length = other.topic_data_max_length;
            publisher_group_data_max_length = other.publisher_group_data_max_length;
            subscriber_group_data_max_length = other.subscriber_group_data_max_length;
            writer_user_data_max_length = other.writer_user_data_max_length;
            reader_user_data_max_length = other.reader_user_data_max_length;
            max_partitions = other.max_partitions;
            max_partition_cumulative_characters = other.max_partition_cumulative_characters;
            default_partition_matches_all = other.default_partition_matches_all;
            allow_no_partitions = other.allow_no_partitions;
            type_code_max_serialized_length = other.type_code_max_serialized_length;
            type_object_max_serialized_length = other.type_object_max_serialized_length;
            serialized_type_object_dynamic_allocation_threshold = other.serialized_type_object_dynamic_allocation_threshold;
            type_object_max_deserialized_length = other.type_object_max_deserialized_length;
            deserialized_type_object_dynamic_allocation_threshold = other.deserialized_type_object_dynamic_allocation_threshold;
            contentfilter_property_max_length = other.contentfilter_property_max_length;
            channel_seq_max_length = other.channel_seq_max_length;
            channel_filter_expression_max_length = other.channel_filter_expression_max_length;
            participant_property_list_max_length = other.participant_property_list_max_length;
            participant_property_string_max_length = other.participant_property_string_max_length;
            writer_property_list_max_length = other.writer_property_list_max_length;
            writer_property_string_max_length = other.writer_property_string_max_length;
            reader_property_list_max_length = other.reader_property_list_max_length;
            reader_property_string_max_length = other.reader_property_string_max_length;
            plugin_info_parameter_max_length = other.plugin_info_parameter_max_length;
            max_endpoint_groups = other.max_endpoint_groups;
            max_endpoint_group_cumulative_characters = other.max_endpoint_group_cumulative_characters;
            transport_info_list_max_length = other.transport_info_list_max_length;
            // The enum is copied as is, so a copy keeps whatever kind the source had, even if it
            // differs from the default constructor's choice.
            ignored_entity_replacement_kind = other.ignored_entity_replacement_kind;
            // Rebuilt through the AllocationSettings_t copy constructor like the first group of
            // allocations, even though it sits among the scalar copies.
            remote_topic_query_allocation = new AllocationSettings_t(other.remote_topic_query_allocation);
            remote_topic_query_hash_buckets = other.remote_topic_query_hash_buckets;
            writer_data_tag_list_max_length = other.writer_data_tag_list_max_length;
            writer_data_tag_string_max_length = other.writer_data_tag_string_max_length;
            reader_data_tag_list_max_length = other.reader_data_tag_list_max_length;
            reader_data_tag_string_max_length = other.reader_data_tag_string_max_length;
            // Last copy. For a non-null source every property has been set, so Equals between the
            // copy and its source depends only on how AllocationSettings_t compares the rebuilt
            // allocation objects with the originals.
            shmem_ref_transfer_mode_max_segments = other.shmem_ref_transfer_mode_max_segments;            
        }
    
        /// <summary>
        /// Returns object to fit ICloneable, so callers cast the result back to
        /// DomainParticipantResourceLimitsQosPolicy.
        /// </summary>
        public object Clone() 
        {        
            // Goes through the copy constructor, so a clone gets its own allocation objects just
            // as a copy built directly does.
            return new DomainParticipantResourceLimitsQosPolicy(this);
        }

        /// <summary>
        /// Combines every property into one hash with System.HashCode, in the same order Equals
        /// checks them. Instances that compare equal therefore produce the same value within one
        /// process. System.HashCode seeds itself per process, so the result must not be saved or
        /// sent to another process for comparison.
        /// </summary>
        public override int GetHashCode() 
        {
            // A fresh HashCode accumulator; each Add mixes in one more value, and ToHashCode
            // produces the final int at the end.
            var hashCode = new System.HashCode();
            // Adding an allocation property uses that value's own GetHashCode. For Equals and
            // GetHashCode to agree, AllocationSettings_t must hash by the same data its Equals
            // compares.
            hashCode.Add(local_writer_allocation);    
            hashCode.Add(local_reader_allocation);    
            hashCode.Add(local_publisher_allocation);    
            hashCode.Add(local_subscriber_allocation);    
            hashCode.Add(local_topic_allocation);    
            hashCode.Add(remote_writer_allocation);    
            hashCode.Add(remote_reader_allocation);    
            hashCode.Add(remote_participant_allocation);    
            hashCode.Add(matching_writer_reader_pair_allocation);    
            hashCode.Add(matching_reader_writer_pair_allocation);    
            hashCode.Add(ignored_entity_allocation);    
            hashCode.Add(content_filtered_topic_allocation);    
            hashCode.Add(content_filter_allocation);    
            hashCode.Add(read_condition_allocation);    
            hashCode.Add(query_condition_allocation);    
            hashCode.Add(outstanding_asynchronous_sample_allocation);    
            hashCode.Add(flow_controller_allocation);    
            // Bucket counts and limits add their int values, so two instances differing only in,
            // say, local_writer_hash_buckets of 16 versus 32 feed different inputs here.
            hashCode.Add(local_writer_hash_buckets);    
            hashCode.Add(local_reader_hash_buckets);    
            hashCode.Add(local_publisher_hash_buckets);    
            hashCode.Add(local_subscriber_hash_buckets);    
            hashCode.Add(local_topic_hash_buckets);    
            hashCode.Add(remote_writer_hash_buckets);    
            hashCode.Add(remote_reader_hash_buckets);    
            hashCode.Add(remote_participant_hash_buckets);    
            hashCode.Add(matching_writer_reader_pair_hash_buckets);    
            hashCode.Add(matching_reader_writer_pair_hash_buckets);    
            hashCode.Add(ignored_entity_hash_buckets);    
            hashCode.Add(content_filtered_topic_hash_buckets);    
            hashCode.Add(content_filter_hash_buckets);    
            hashCode.Add(flow_controller_hash_buckets);    
            hashCode.Add(max_gather_destinations);    
            hashCode.Add(participant_user_data_max_length);    
            hashCode.Add(inter_participant_data_max_length);    
            hashCode.Add(topic_data_max_length);    
            hashCode.Add(publisher_group_data_max_length);    
            hashCode.Add(subscriber_group_data_max_length);    
            hashCode.Add(writer_user_data_max_length);    
            hashCode.Add(reader_user_data_max_length);    
            hashCode.Add(max_partitions);    
            hashCode.Add(max_partition_cumulative_characters);    
            // Bools are added as values, so flipping default_partition_matches_all changes the
            // input to the hash just as it changes the result of Equals.
            hashCode.Add(default_partition_matches_all);    
            hashCode.Add(allow_no_partitions);    
            hashCode.Add(type_code_max_serialized_length);    
            hashCode.Add(type_object_max_serialized_length);    
            hashCode.Add(serialized_type_object_dynamic_allocation_threshold);    
            hashCode.Add(type_object_max_deserialized_length);    
            hashCode.Add(deserialized_type_object_dynamic_allocation_threshold);    
            hashCode.Add(contentfilter_property_max_length);    
            hashCode.Add(channel_seq_max_length);    
            hashCode.Add(channel_filter_expression_max_length);    
            hashCode.Add(participant_property_list_max_length);    
            hashCode.Add(participant_property_string_max_length);    
            hashCode.Add(writer_property_list_max_length);    
            hashCode.Add(writer_property_string_max_length);    
            hashCode.Add(reader_property_list_max_length);    
            hashCode.Add(reader_property_string_max_length);    
            hashCode.Add(plugin_info_parameter_max_length);    
            hashCode.Add(max_endpoint_groups);    
            hashCode.Add(max_endpoint_group_cumulative_characters);    
            hashCode.Add(transport_info_list_max_length);    
            // The enum value is added like any other value, matching the Equals check on the same
            // property.
            hashCode.Add(ignored_entity_replacement_kind);    
            // Added at its declaration position, after the replacement kind, the same place Equals
            // checks it.
            hashCode.Add(remote_topic_query_allocation);    
            hashCode.Add(remote_topic_query_hash_buckets);    
            hashCode.Add(writer_data_tag_list_max_length);    
            hashCode.Add(writer_data_tag_string_max_length);    
            hashCode.Add(reader_data_tag_list_max_length);    
            hashCode.Add(reader_data_tag_string_max_length);    
            hashCode.Add(shmem_ref_transfer_mode_max_segments);    
            // Folds everything added into the final int. Leaving a property out above would still
            // compile, but instances that differ only in that property would then collide more
            // often.
            return hashCode.ToHashCode();
        }
    
        /// <summary>
        /// Typed equality: it handles null first, then identity, then compares property by property
        /// in declaration order and returns false at the first mismatch. Example: two instances
        /// equal everywhere except max_partitions (64 versus 32) pass every allocation, bucket and
        /// data length check and return false at the max_partitions comparison, without looking at
        /// anything after it.
        /// </summary>
        public bool Equals(DomainParticipantResourceLimitsQosPolicy other)
        {
    
            // A null argument is never equal, which also lets the object overload below return
            // false for a non-matching type.
            if (other == null) {
                return false;
            }        
            // The same instance compares equal without any property checks. This also spares the
            // allocation Equals calls when an instance is compared with itself.
            if (ReferenceEquals(this, other)) {
                return true;
            }        
            // Allocation properties are compared with AllocationSettings_t's Equals called on this
            // instance's value, so this instance's allocation properties must be set. Whether two
            // separately built allocation objects count as equal is up to that type.
            if (!local_writer_allocation.Equals(other.local_writer_allocation)) {
                return false;
            }        
            if (!local_reader_allocation.Equals(other.local_reader_allocation)) {
                return false;
            }        
            if (!local_publisher_allocation.Equals(other.local_publisher_allocation)) {
                return false;
            }        
            if (!local_subscriber_allocation.Equals(other.local_subscriber_allocation)) {
                return false;
            }        
            if (!local_topic_allocation.Equals(other.local_topic_allocation)) {
                return false;
            }        
            if (!remote_writer_allocation.Equals(other.remote_writer_allocation)) {
                return false;
            }        
            if (!remote_reader_allocation.Equals(other.remote_reader_allocation)) {
                return false;
            }        
            if (!remote_participant_allocation.Equals(other.remote_participant_allocation)) {
                return false;
            }        
            if (!matching_writer_reader_pair_allocation.Equals(other.matching_writer_reader_pair_allocation)) {
                return false;
            }        
            if (!matching_reader_writer_pair_allocation.Equals(other.matching_reader_writer_pair_allocation)) {
                return false;
            }        
            if (!ignored_entity_allocation.Equals(other.ignored_entity_allocation)) {
                return false;
            }        
            if (!content_filtered_topic_allocation.Equals(other.content_filtered_topic_allocation)) {
                return false;
            }        
            if (!content_filter_allocation.Equals(other.content_filter_allocation)) {
                return false;
            }        
            if (!read_condition_allocation.Equals(other.read_condition_allocation)) {
                return false;
            }        
            if (!query_condition_allocation.Equals(other.query_condition_allocation)) {
                return false;
            }        
            if (!outstanding_asynchronous_sample_allocation.Equals(other.outstanding_asynchronous_sample_allocation)) {
                return false;
            }        
            if (!flow_controller_allocation.Equals(other.flow_controller_allocation)) {
                return false;
            }        
            // Int comparisons start here. Each one is exact, so 0 and -1 are different even though
            // both may be outside any sensible range.
            if (!local_writer_hash_buckets.Equals(other.local_writer_hash_buckets)) {
                return false;
            }        
            if (!local_reader_hash_buckets.Equals(other.local_reader_hash_buckets)) {
                return false;
            }        
            if (!local_publisher_hash_buckets.Equals(other.local_publisher_hash_buckets)) {
                return false;
            }        
            if (!local_subscriber_hash_buckets.Equals(other.local_subscriber_hash_buckets)) {
                return false;
            }        
            if (!local_topic_hash_buckets.Equals(other.local_topic_hash_buckets)) {
                return false;
            }        
            if (!remote_writer_hash_buckets.Equals(other.remote_writer_hash_buckets)) {
                return false;
            }        
            if (!remote_reader_hash_buckets.Equals(other.remote_reader_hash_buckets)) {
                return false;
            }        
            if (!remote_participant_hash_buckets.Equals(other.remote_participant_hash_buckets)) {
                return false;
            }        
            if (!matching_writer_reader_pair_hash_buckets.Equals(other.matching_writer_reader_pair_hash_buckets)) {
                return false;
            }        
            if (!matching_reader_writer_pair_hash_buckets.Equals(other.matching_reader_writer_pair_hash_buckets)) {
                return false;
            }        
            if (!ignored_entity_hash_buckets.Equals(other.ignored_entity_hash_buckets)) {
                return false;
            }        
            if (!content_filtered_topic_hash_buckets.Equals(other.content_filtered_topic_hash_buckets)) {
                return false;
            }        
            if (!content_filter_hash_buckets.Equals(other.content_filter_hash_buckets)) {
                return false;
            }        
            if (!flow_controller_hash_buckets.Equals(other.flow_controller_hash_buckets)) {
                return false;
            }        
            if (!max_gather_destinations.Equals(other.max_gather_destinations)) {
                return false;
            }        
            if (!participant_user_data_max_length.Equals(other.participant_user_data_max_length)) {
                return false;
            }        
            if (!inter_participant_data_max_length.Equals(other.inter_participant_data_max_length)) {
                return false;
            }        
            if (!topic_data_max_length.Equals(other.topic_data_max_length)) {
                return false;
            }        
            if (!publisher_group_data_max_length.Equals(other.publisher_group_data_max_length)) {
                return false;
            }        
            if (!subscriber_group_data_max_length.Equals(other.subscriber_group_data_max_length)) {
                return false;
            }        
            if (!writer_user_data_max_length.Equals(other.writer_user_data_max_length)) {
                return false;
            }        
            if (!reader_user_data_max_length.Equals(other.reader_user_data_max_length)) {
                return false;
            }        
            if (!max_partitions.Equals(other.max_partitions)) {
                return false;
            }        
            if (!max_partition_cumulative_characters.Equals(other.max_partition_cumulative_characters)) {
                return false;
            }        
            // Bools are compared by value, so the two partition flags each have to match.
            if (!default_partition_matches_all.Equals(other.default_partition_matches_all)) {
                return false;
            }        
            if (!allow_no_partitions.Equals(other.allow_no_partitions)) {
                return false;
            }        
            if (!type_code_max_serialized_length.Equals(other.type_code_max_serialized_length)) {
                return false;
            }        
            if (!type_object_max_serialized_length.Equals(other.type_object_max_serialized_length)) {
                return false;
            }        
            if (!serialized_type_object_dynamic_allocation_threshold.Equals(other.serialized_type_object_dynamic_allocation_threshold)) {
                return false;
            }        
            if (!type_object_max_deserialized_length.Equals(other.type_object_max_deserialized_length)) {
                return false;
            }        
            if (!deserialized_type_object_dynamic_allocation_threshold.Equals(other.deserialized_type_object_dynamic_allocation_threshold)) {
                return false;
            }        
            if (!contentfilter_property_max_length.Equals(other.contentfilter_property_max_length)) {
                return false;
            }        
            if (!channel_seq_max_length.Equals(other.channel_seq_max_length)) {
                return false;
            }        
            if (!channel_filter_expression_max_length.Equals(other.channel_filter_expression_max_length)) {
                return false;
            }        
            if (!participant_property_list_max_length.Equals(other.participant_property_list_max_length)) {
                return false;
            }        
            if (!participant_property_string_max_length.Equals(other.participant_property_string_max_length)) {
                return false;
            }        
            if (!writer_property_list_max_length.Equals(other.writer_property_list_max_length)) {
                return false;
            }        
            if (!writer_property_string_max_length.Equals(other.writer_property_string_max_length)) {
                return false;
            }        
            if (!reader_property_list_max_length.Equals(other.reader_property_list_max_length)) {
                return false;
            }        
            if (!reader_property_string_max_length.Equals(other.reader_property_string_max_length)) {
                return false;
            }        
            if (!plugin_info_parameter_max_length.Equals(other.plugin_info_parameter_max_length)) {
                return false;
            }        
            if (!max_endpoint_groups.Equals(other.max_endpoint_groups)) {
                return false;
            }        
            if (!max_endpoint_group_cumulative_characters.Equals(other.max_endpoint_group_cumulative_characters)) {
                return false;
            }        
            if (!transport_info_list_max_length.Equals(other.transport_info_list_max_length)) {
                return false;
            }        
            // Enum values are compared through their Equals, so only identical kinds match.
            if (!ignored_entity_replacement_kind.Equals(other.ignored_entity_replacement_kind)) {
                return false;
            }        
            // Checked after the replacement kind to follow declaration order; it is compared
            // through AllocationSettings_t's Equals like the first group.
            if (!remote_topic_query_allocation.Equals(other.remote_topic_query_allocation)) {
                return false;
            }        
            if (!remote_topic_query_hash_buckets.Equals(other.remote_topic_query_hash_buckets)) {
                return false;
            }        
            if (!writer_data_tag_list_max_length.Equals(other.writer_data_tag_list_max_length)) {
                return false;
            }        
            if (!writer_data_tag_string_max_length.Equals(other.writer_data_tag_string_max_length)) {
                return false;
            }        
            if (!reader_data_tag_list_max_length.Equals(other.reader_data_tag_list_max_length)) {
                return false;
            }        
            if (!reader_data_tag_string_max_length.Equals(other.reader_data_tag_string_max_length)) {
                return false;
            }        
            // Last check, on the uint. Getting past it means every property matched.
            if (!shmem_ref_transfer_mode_max_segments.Equals(other.shmem_ref_transfer_mode_max_segments)) {
                return false;
            }
            // Reached only when no comparison above found a difference.
            return true;
        }
        
        /// <summary>
        /// Object overload used by general-purpose code such as collections. It routes through the
        /// typed Equals so both overloads give the same answer.
        /// </summary>
        public override bool Equals(object obj)
        {
    
            // The as cast turns null or an object of another type into null, which the typed
            // Equals answers with false. For example, comparing with a string returns false
            // instead of throwing.
            return Equals(obj as DomainParticipantResourceLimitsQosPolicy);
        }

         /// <summary>
         /// Text form comes from a shared support object, so the layout of the output is defined
         /// there and not in this class.
         /// </summary>
         public override string ToString()
         {
             // Passes this instance to the shared DomainParticipantResourceLimitsQosPolicySupport
             // instance and returns its result unchanged.
             return DomainParticipantResourceLimitsQosPolicySupport.Instance.ToString(this);
         }
    }

}
