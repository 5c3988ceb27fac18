/*
 * Converts a discovery configuration QoS sample between its managed form and a flat value-type
 * mirror, and describes that shape to the middleware as a dynamic type. The struct keeps one field
 * per sample member. ToNative copies a sample into it and FromNative copies it back out.
 * Initialize sets defaults and Destroy releases what the nested members hold. All four walk the
 * members in the same declaration order and hand nested members to their own unmanaged structs.
 * The plugin class builds the matching dynamic type in its constructor, listing the same members
 * in the same order, each with its own member ID.
 */
namespace DDSMonitoring.Implementation {
    /// <summary>
    /// Value-type mirror of the sample that the type-plugin interface converts through. Fields come
    /// in three kinds: nested unmanaged structs that convert themselves, kind values and Int32
    /// counts copied by cast, and Byte flags that stand in for the sample's bool members. None of
    /// the methods iterate; each names every member explicitly. Adding or removing a member
    /// therefore means touching the field list, all four methods and the members array in
    /// CreateDynamicType.
    /// </summary>
    public struct DiscoveryConfigQosPolicyUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.DiscoveryConfigQosPolicy> {
        /// <summary>
        /// Field order matches the members array in CreateDynamicType one for one, 50 entries each,
        /// so a new field goes at the same position in both.
        /// </summary>
        private Duration_tUnmanaged participant_liveliness_lease_duration;
        private Duration_tUnmanaged participant_liveliness_assert_period;
        /// <summary>
        /// Copied by cast in both directions; Initialize gives it
        /// LIVELINESS_BASED_REMOTE_PARTICIPANT_PURGE.
        /// </summary>
        private RemoteParticipantPurgeKind remote_participant_purge_kind;
        private Duration_tUnmanaged max_liveliness_loss_detection_period;
        /// <summary>
        /// Plain Int32, copied unchanged both ways and set to 0 by Initialize; the dynamic type
        /// describes it as a primitive int.
        /// </summary>
        private System.Int32 initial_participant_announcements;
        private Duration_tUnmanaged min_initial_participant_announcement_period;
        private Duration_tUnmanaged max_initial_participant_announcement_period;
        private BuiltinTopicReaderResourceLimits_tUnmanaged participant_reader_resource_limits;
        private RtpsReliableReaderProtocol_tUnmanaged publication_reader;
        private BuiltinTopicReaderResourceLimits_tUnmanaged publication_reader_resource_limits;
        private RtpsReliableReaderProtocol_tUnmanaged subscription_reader;
        private BuiltinTopicReaderResourceLimits_tUnmanaged subscription_reader_resource_limits;
        private RtpsReliableWriterProtocol_tUnmanaged publication_writer;
        private WriterDataLifecycleQosPolicyUnmanaged publication_writer_data_lifecycle;
        private RtpsReliableWriterProtocol_tUnmanaged subscription_writer;
        private WriterDataLifecycleQosPolicyUnmanaged subscription_writer_data_lifecycle;
        private System.Int32 endpoint_plugin_redundancy_level;
        /// <summary>
        /// Held as a raw Int32 even though the dynamic type gives this member the type from
        /// DiscoveryConfigBuiltinPluginKindMaskSupport. ToNative and FromNative cast through Int32,
        /// so the bit pattern crosses unchanged. Initialize sets it to 0, which sets no bits.
        /// </summary>
        private System.Int32 builtin_discovery_plugins;
        /// <summary>
        /// Declared between builtin_discovery_plugins and participant_message_reader, yet it
        /// carries member ID 37 rather than 18. IDs 37 to 49 sit at scattered positions, so list
        /// position and member ID cannot be used interchangeably.
        /// </summary>
        private ReliabilityQosPolicyKind participant_message_reader_reliability_kind;
        private RtpsReliableReaderProtocol_tUnmanaged participant_message_reader;
        private RtpsReliableWriterProtocol_tUnmanaged participant_message_writer;
        private PublishModeQosPolicyUnmanaged publication_writer_publish_mode;
        private PublishModeQosPolicyUnmanaged subscription_writer_publish_mode;
        private AsynchronousPublisherQosPolicyUnmanaged asynchronous_publisher;
        private Duration_tUnmanaged default_domain_announcement_period;
        /// <summary>
        /// Bool member stored as one Byte: ToNative writes 1 for true and 0 for false, and
        /// FromNative reads any nonzero byte as true. The same holds for sedp_rely_on_spdp_only and
        /// the three push_on_write flags.
        /// </summary>
        private System.Byte ignore_default_domain_announcements;
        private RtpsReliableWriterProtocol_tUnmanaged service_request_writer;
        private WriterDataLifecycleQosPolicyUnmanaged service_request_writer_data_lifecycle;
        private PublishModeQosPolicyUnmanaged service_request_writer_publish_mode;
        private RtpsReliableReaderProtocol_tUnmanaged service_request_reader;
        private Duration_tUnmanaged locator_reachability_assert_period;
        private Duration_tUnmanaged locator_reachability_lease_duration;
        private Duration_tUnmanaged locator_reachability_change_detection_period;
        private RtpsReliableWriterProtocol_tUnmanaged secure_volatile_writer;
        private PublishModeQosPolicyUnmanaged secure_volatile_writer_publish_mode;
        private RtpsReliableReaderProtocol_tUnmanaged secure_volatile_reader;
        private System.Int32 endpoint_type_object_lb_serialization_threshold;
        private Duration_tUnmanaged dns_tracker_polling_period;
        private System.Byte sedp_rely_on_spdp_only;
        private LatencyBudgetQosPolicyUnmanaged publication_writer_latency_budget;
        private System.Byte publication_writer_push_on_write;
        private LatencyBudgetQosPolicyUnmanaged subscription_writer_latency_budget;
        private System.Byte subscription_writer_push_on_write;
        private RtpsReliableWriterProtocol_tUnmanaged participant_state_writer;
        private LatencyBudgetQosPolicyUnmanaged participant_state_writer_latency_budget;
        private System.Byte participant_state_writer_push_on_write;
        private PublishModeQosPolicyUnmanaged participant_state_writer_publish_mode;
        private RtpsReliableReaderProtocol_tUnmanaged participant_proxy_reader;
        private DiscoveryBuiltinReaderFragmentationResourceLimits_tUnmanaged participant_proxy_reader_fragmentation_resource_limits;
        /// <summary>
        /// Last field, with member ID 36; Initialize gives it
        /// DISCOVERYPLUGIN_DISCOVER_MATCHING_REMOTE_ENTITIES_PROMISCUITY.
        /// </summary>
        private DiscoveryPluginPromiscuityKind plugin_promiscuity_kind;
        /// <summary>
        /// Releases what the nested members own. Only the 38 fields that are themselves unmanaged
        /// structs are visited. The 12 fields held directly as kind, Int32 or Byte values are left
        /// as they are. With optionalsOnly true nothing in this struct is released, nested members
        /// included.
        /// </summary>
        public void Destroy(System.Boolean optionalsOnly)
        {
            if (optionalsOnly)
                return;

            // Reached only when optionalsOnly is false, so each nested Destroy receives false and
            // releases everything it holds.
            this.participant_liveliness_lease_duration.Destroy(optionalsOnly);
            this.participant_liveliness_assert_period.Destroy(optionalsOnly);
            this.max_liveliness_loss_detection_period.Destroy(optionalsOnly);
            this.min_initial_participant_announcement_period.Destroy(optionalsOnly);
            this.max_initial_participant_announcement_period.Destroy(optionalsOnly);
            this.participant_reader_resource_limits.Destroy(optionalsOnly);
            this.publication_reader.Destroy(optionalsOnly);
            this.publication_reader_resource_limits.Destroy(optionalsOnly);
            this.subscription_reader.Destroy(optionalsOnly);
            this.subscription_reader_resource_limits.Destroy(optionalsOnly);
            this.publication_writer.Destroy(optionalsOnly);
            this.publication_writer_data_lifecycle.Destroy(optionalsOnly);
            this.subscription_writer.Destroy(optionalsOnly);
            this.subscription_writer_data_lifecycle.Destroy(optionalsOnly);
            this.participant_message_reader.Destroy(optionalsOnly);
            this.participant_message_writer.Destroy(optionalsOnly);
            this.publication_writer_publish_mode.Destroy(optionalsOnly);
            this.subscription_writer_publish_mode.Destroy(optionalsOnly);
            this.asynchronous_publisher.Destroy(optionalsOnly);
            this.default_domain_announcement_period.Destroy(optionalsOnly);
            this.service_request_writer.Destroy(optionalsOnly);
            this.service_request_writer_data_lifecycle.Destroy(optionalsOnly);
            this.service_request_writer_publish_mode.Destroy(optionalsOnly);
            this.service_request_reader.Destroy(optionalsOnly);
            this.locator_reachability_assert_period.Destroy(optionalsOnly);
            this.locator_reachability_lease_duration.Destroy(optionalsOnly);
            this.locator_reachability_change_detection_period.Destroy(optionalsOnly);
            this.secure_volatile_writer.Destroy(optionalsOnly);
            this.secure_volatile_writer_publish_mode.Destroy(optionalsOnly);
            this.secure_volatile_reader.Destroy(optionalsOnly);
            this.dns_tracker_polling_period.Destroy(optionalsOnly);
            this.publication_writer_latency_budget.Destroy(optionalsOnly);
            this.subscription_writer_latency_budget.Destroy(optionalsOnly);
            this.participant_state_writer.Destroy(optionalsOnly);
            this.participant_state_writer_latency_budget.Destroy(optionalsOnly);
            this.participant_state_writer_publish_mode.Destroy(optionalsOnly);
            this.participant_proxy_reader.Destroy(optionalsOnly);
            this.participant_proxy_reader_fragmentation_resource_limits.Destroy(optionalsOnly);
        }

        /// <summary>
        /// Copies this struct's values into an existing managed sample, the reverse of ToNative.
        /// Scalar members are assigned on the sample directly. Nested members are not reassigned:
        /// each nested FromNative is handed the sample's current object for that member and fills
        /// it, so results land only in nested objects the sample already holds. Every nested call
        /// is made with keysOnly false.
        /// </summary>
        public void FromNative(DDSMonitoring.DiscoveryConfigQosPolicy sample, System.Boolean keysOnly = false)
        {
            // The nested struct writes into the object the sample already holds for this member;
            // no new object is created or assigned here.
            this.participant_liveliness_lease_duration.FromNative(sample.participant_liveliness_lease_duration, false);
            this.participant_liveliness_assert_period.FromNative(sample.participant_liveliness_assert_period, false);
            // Kind members are copied by cast to the sample's kind type, carrying the stored value
            // across as is.
            sample.remote_participant_purge_kind = (DDSMonitoring.RemoteParticipantPurgeKind)this.remote_participant_purge_kind;
            this.max_liveliness_loss_detection_period.FromNative(sample.max_liveliness_loss_detection_period, false);
            // Int32 members need nothing beyond the cast; the value is copied as is, negative
            // numbers included.
            sample.initial_participant_announcements = (System.Int32)this.initial_participant_announcements;
            this.min_initial_participant_announcement_period.FromNative(sample.min_initial_participant_announcement_period, false);
            this.max_initial_participant_announcement_period.FromNative(sample.max_initial_participant_announcement_period, false);
            this.participant_reader_resource_limits.FromNative(sample.participant_reader_resource_limits, false);
            this.publication_reader.FromNative(sample.publication_reader, false);
            this.publication_reader_resource_limits.FromNative(sample.publication_reader_resource_limits, false);
            this.subscription_reader.FromNative(sample.subscription_reader, false);
            this.subscription_reader_resource_limits.FromNative(sample.subscription_reader_resource_limits, false);
            this.publication_writer.FromNative(sample.publication_writer, false);
            this.publication_writer_data_lifecycle.FromNative(sample.publication_writer_data_lifecycle, false);
            this.subscription_writer.FromNative(sample.subscription_writer, false);
            this.subscription_writer_data_lifecycle.FromNative(sample.subscription_writer_data_lifecycle, false);
            sample.endpoint_plugin_redundancy_level = (System.Int32)this.endpoint_plugin_redundancy_level;
            // The raw Int32 goes back into the sample's plugin mask member unchanged; after
            // Initialize it is 0, with no bits set.
            sample.builtin_discovery_plugins = (System.Int32)this.builtin_discovery_plugins;
            sample.participant_message_reader_reliability_kind = (DDSMonitoring.ReliabilityQosPolicyKind)this.participant_message_reader_reliability_kind;
            this.participant_message_reader.FromNative(sample.participant_message_reader, false);
            this.participant_message_writer.FromNative(sample.participant_message_writer, false);
            this.publication_writer_publish_mode.FromNative(sample.publication_writer_publish_mode, false);
            this.subscription_writer_publish_mode.FromNative(sample.subscription_writer_publish_mode, false);
            this.asynchronous_publisher.FromNative(sample.asynchronous_publisher, false);
            this.default_domain_announcement_period.FromNative(sample.default_domain_announcement_period, false);
            // Byte flags become bools through Convert.ToBoolean, so 0 gives false and any other
            // value gives true. A stored 2, for example, reads back as true and would be written
            // as 1 by a later ToNative.
            sample.ignore_default_domain_announcements = System.Convert.ToBoolean((System.Byte)this.ignore_default_domain_announcements);
            this.service_request_writer.FromNative(sample.service_request_writer, false);
            this.service_request_writer_data_lifecycle.FromNative(sample.service_request_writer_data_lifecycle, false);
            this.service_request_writer_publish_mode.FromNative(sample.service_request_writer_publish_mode, false);
            this.service_request_reader.FromNative(sample.service_request_reader, false);
            this.locator_reachability_assert_period.FromNative(sample.locator_reachability_assert_period, false);
            this.locator_reachability_lease_duration.FromNative(sample.locator_reachability_lease_duration, false);
            this.locator_reachability_change_detection_period.FromNative(sample.locator_reachability_change_detection_period, false);
            this.secure_volatile_writer.FromNative(sample.secure_volatile_writer, false);
            this.secure_volatile_writer_publish_mode.FromNative(sample.secure_volatile_writer_publish_mode, false);
            this.secure_volatile_reader.FromNative(sample.secure_volatile_reader, false);
            // The threshold is a plain Int32 (member ID 46) and copies across unchanged.
            sample.endpoint_type_object_lb_serialization_threshold = (System.Int32)this.endpoint_type_object_lb_serialization_threshold;
            this.dns_tracker_polling_period.FromNative(sample.dns_tracker_polling_period, false);
            sample.sedp_rely_on_spdp_only = System.Convert.ToBoolean((System.Byte)this.sedp_rely_on_spdp_only);
            this.publication_writer_latency_budget.FromNative(sample.publication_writer_latency_budget, false);
            sample.publication_writer_push_on_write = System.Convert.ToBoolean((System.Byte)this.publication_writer_push_on_write);
            this.subscription_writer_latency_budget.FromNative(sample.subscription_writer_latency_budget, false);
            sample.subscription_writer_push_on_write = System.Convert.ToBoolean((System.Byte)this.subscription_writer_push_on_write);
            this.participant_state_writer.FromNative(sample.participant_state_writer, false);
            this.participant_state_writer_latency_budget.FromNative(sample.participant_state_writer_latency_budget, false);
            sample.participant_state_writer_push_on_write = System.Convert.ToBoolean((System.Byte)this.participant_state_writer_push_on_write);
            this.participant_state_writer_publish_mode.FromNative(sample.participant_state_writer_publish_mode, false);
            this.participant_proxy_reader.FromNative(sample.participant_proxy_reader, false);
            this.participant_proxy_reader_fragmentation_resource_limits.FromNative(sample.participant_proxy_reader_fragmentation_resource_limits, false);
            // Last of the 50 members, so the sample now holds every value this struct stores.
            sample.plugin_promiscuity_kind = (DDSMonitoring.DiscoveryPluginPromiscuityKind)this.plugin_promiscuity_kind;
        }

        /// <summary>
        /// Puts the struct into its default state before use. Every nested member gets Initialize
        /// with the same two flags, Int32 counts and Byte flags are set to 0, and the three kind
        /// members get fixed defaults. Because a Byte of 0 reads back as false, a freshly
        /// initialized struct converts to a sample with all five bool members false and all Int32
        /// members 0.
        /// </summary>
        public void Initialize(System.Boolean allocatePointers = true, System.Boolean allocateMemory = true)
        {
            // allocatePointers and allocateMemory are passed through untouched; this method
            // allocates nothing itself and leaves their handling to the nested members.
            this.participant_liveliness_lease_duration.Initialize(allocatePointers, allocateMemory);
            this.participant_liveliness_assert_period.Initialize(allocatePointers, allocateMemory);
            // Default purge kind; a struct that is initialized but never filled reports this value
            // through FromNative.
            this.remote_participant_purge_kind = RemoteParticipantPurgeKind.LIVELINESS_BASED_REMOTE_PARTICIPANT_PURGE;
            this.max_liveliness_loss_detection_period.Initialize(allocatePointers, allocateMemory);
            this.initial_participant_announcements = 0;
            this.min_initial_participant_announcement_period.Initialize(allocatePointers, allocateMemory);
            this.max_initial_participant_announcement_period.Initialize(allocatePointers, allocateMemory);
            this.participant_reader_resource_limits.Initialize(allocatePointers, allocateMemory);
            this.publication_reader.Initialize(allocatePointers, allocateMemory);
            this.publication_reader_resource_limits.Initialize(allocatePointers, allocateMemory);
            this.subscription_reader.Initialize(allocatePointers, allocateMemory);
            this.subscription_reader_resource_limits.Initialize(allocatePointers, allocateMemory);
            this.publication_writer.Initialize(allocatePointers, allocateMemory);
            this.publication_writer_data_lifecycle.Initialize(allocatePointers, allocateMemory);
            this.subscription_writer.Initialize(allocatePointers, allocateMemory);
            this.subscription_writer_data_lifecycle.Initialize(allocatePointers, allocateMemory);
            this.endpoint_plugin_redundancy_level = 0;
            this.builtin_discovery_plugins = 0;
            // Best effort is the default reliability kind for the participant message reader; a
            // fresh struct reports it until ToNative overwrites it.
            this.participant_message_reader_reliability_kind = ReliabilityQosPolicyKind.BEST_EFFORT_RELIABILITY_QOS;
            this.participant_message_reader.Initialize(allocatePointers, allocateMemory);
            this.participant_message_writer.Initialize(allocatePointers, allocateMemory);
            this.publication_writer_publish_mode.Initialize(allocatePointers, allocateMemory);
            this.subscription_writer_publish_mode.Initialize(allocatePointers, allocateMemory);
            this.asynchronous_publisher.Initialize(allocatePointers, allocateMemory);
            this.default_domain_announcement_period.Initialize(allocatePointers, allocateMemory);
            this.ignore_default_domain_announcements = 0;
            this.service_request_writer.Initialize(allocatePointers, allocateMemory);
            this.service_request_writer_data_lifecycle.Initialize(allocatePointers, allocateMemory);
            this.service_request_writer_publish_mode.Initialize(allocatePointers, allocateMemory);
            this.service_request_reader.Initialize(allocatePointers, allocateMemory);
            this.locator_reachability_assert_period.Initialize(allocatePointers, allocateMemory);
            this.locator_reachability_lease_duration.Initialize(allocatePointers, allocateMemory);
            this.locator_reachability_change_detection_period.Initialize(allocatePointers, allocateMemory);
            this.secure_volatile_writer.Initialize(allocatePointers, allocateMemory);
            this.secure_volatile_writer_publish_mode.Initialize(allocatePointers, allocateMemory);
            this.secure_volatile_reader.Initialize(allocatePointers, allocateMemory);
            this.endpoint_type_object_lb_serialization_threshold = 0;
            this.dns_tracker_polling_period.Initialize(allocatePointers, allocateMemory);
            this.sedp_rely_on_spdp_only = 0;
            this.publication_writer_latency_budget.Initialize(allocatePointers, allocateMemory);
            this.publication_writer_push_on_write = 0;
            this.subscription_writer_latency_budget.Initialize(allocatePointers, allocateMemory);
            this.subscription_writer_push_on_write = 0;
            this.participant_state_writer.Initialize(allocatePointers, allocateMemory);
            this.participant_state_writer_latency_budget.Initialize(allocatePointers, allocateMemory);
            this.participant_state_writer_push_on_write = 0;
            this.participant_state_writer_publish_mode.Initialize(allocatePointers, allocateMemory);
            this.participant_proxy_reader.Initialize(allocatePointers, allocateMemory);
            this.participant_proxy_reader_fragmentation_resource_limits.Initialize(allocatePointers, allocateMemory);
            // With this assignment all 50 fields have been set, the same member set that ToNative
            // and FromNative walk.
            this.plugin_promiscuity_kind = DiscoveryPluginPromiscuityKind.DISCOVERYPLUGIN_DISCOVER_MATCHING_REMOTE_ENTITIES_PROMISCUITY;
        }

        /// <summary>
        /// Fills this struct from a managed sample so the middleware can work on it. Scalars are
        /// cast or converted in place and bools become the bytes 1 or 0. Each nested member
        /// converts itself from the sample's matching object, with keysOnly false.
        /// </summary>
        public void ToNative(DDSMonitoring.DiscoveryConfigQosPolicy sample, System.Boolean keysOnly = false)
        {
            // Runs field by field in declaration order; if a nested conversion throws, earlier
            // fields are already overwritten and later ones keep their old values.
            this.participant_liveliness_lease_duration.ToNative(sample.participant_liveliness_lease_duration, false);
            this.participant_liveliness_assert_period.ToNative(sample.participant_liveliness_assert_period, false);
            // Kind members are cast from the sample's type back to this struct's field type, the
            // inverse of the cast in FromNative.
            this.remote_participant_purge_kind = (RemoteParticipantPurgeKind)sample.remote_participant_purge_kind;
            this.max_liveliness_loss_detection_period.ToNative(sample.max_liveliness_loss_detection_period, false);
            this.initial_participant_announcements = (System.Int32)sample.initial_participant_announcements;
            this.min_initial_participant_announcement_period.ToNative(sample.min_initial_participant_announcement_period, false);
            this.max_initial_participant_announcement_period.ToNative(sample.max_initial_participant_announcement_period, false);
            this.participant_reader_resource_limits.ToNative(sample.participant_reader_resource_limits, false);
            this.publication_reader.ToNative(sample.publication_reader, false);
            this.publication_reader_resource_limits.ToNative(sample.publication_reader_resource_limits, false);
            this.subscription_reader.ToNative(sample.subscription_reader, false);
            this.subscription_reader_resource_limits.ToNative(sample.subscription_reader_resource_limits, false);
            this.publication_writer.ToNative(sample.publication_writer, false);
            this.publication_writer_data_lifecycle.ToNative(sample.publication_writer_data_lifecycle, false);
            this.subscription_writer.ToNative(sample.subscription_writer, false);
            this.subscription_writer_data_lifecycle.ToNative(sample.subscription_writer_data_lifecycle, false);
            this.endpoint_plugin_redundancy_level = (System.Int32)sample.endpoint_plugin_redundancy_level;
            // The mask member is stored as a plain Int32; the value passes through unchanged.
            this.builtin_discovery_plugins = (System.Int32)sample.builtin_discovery_plugins;
            this.participant_message_reader_reliability_kind = (ReliabilityQosPolicyKind)sample.participant_message_reader_reliability_kind;
            this.participant_message_reader.ToNative(sample.participant_message_reader, false);
            this.participant_message_writer.ToNative(sample.participant_message_writer, false);
            this.publication_writer_publish_mode.ToNative(sample.publication_writer_publish_mode, false);
            this.subscription_writer_publish_mode.ToNative(sample.subscription_writer_publish_mode, false);
            this.asynchronous_publisher.ToNative(sample.asynchronous_publisher, false);
            this.default_domain_announcement_period.ToNative(sample.default_domain_announcement_period, false);
            // Convert.ToByte on a bool yields 1 for true and 0 for false, so those are the only
            // byte values this method writes into the flag fields.
            this.ignore_default_domain_announcements = System.Convert.ToByte((System.Boolean)sample.ignore_default_domain_announcements);
            this.service_request_writer.ToNative(sample.service_request_writer, false);
            this.service_request_writer_data_lifecycle.ToNative(sample.service_request_writer_data_lifecycle, false);
            this.service_request_writer_publish_mode.ToNative(sample.service_request_writer_publish_mode, false);
            this.service_request_reader.ToNative(sample.service_request_reader, false);
            this.locator_reachability_assert_period.ToNative(sample.locator_reachability_assert_period, false);
            this.locator_reachability_lease_duration.ToNative(sample.locator_reachability_lease_duration, false);
            this.locator_reachability_change_detection_period.ToNative(sample.locator_reachability_change_detection_period, false);
            this.secure_volatile_writer.ToNative(sample.secure_volatile_writer, false);
            this.secure_volatile_writer_publish_mode.ToNative(sample.secure_volatile_writer_publish_mode, false);
            this.secure_volatile_reader.ToNative(sample.secure_volatile_reader, false);
            this.endpoint_type_object_lb_serialization_threshold = (System.Int32)sample.endpoint_type_object_lb_serialization_threshold;
            this.dns_tracker_polling_period.ToNative(sample.dns_tracker_polling_period, false);
            // Same 1-or-0 encoding as ignore_default_domain_announcements.
            this.sedp_rely_on_spdp_only = System.Convert.ToByte((System.Boolean)sample.sedp_rely_on_spdp_only);
            this.publication_writer_latency_budget.ToNative(sample.publication_writer_latency_budget, false);
            this.publication_writer_push_on_write = System.Convert.ToByte((System.Boolean)sample.publication_writer_push_on_write);
            this.subscription_writer_latency_budget.ToNative(sample.subscription_writer_latency_budget, false);
            this.subscription_writer_push_on_write = System.Convert.ToByte((System.Boolean)sample.subscription_writer_push_on_write);
            this.participant_state_writer.ToNative(sample.participant_state_writer, false);
            this.participant_state_writer_latency_budget.ToNative(sample.participant_state_writer_latency_budget, false);
            this.participant_state_writer_push_on_write = System.Convert.ToByte((System.Boolean)sample.participant_state_writer_push_on_write);
            this.participant_state_writer_publish_mode.ToNative(sample.participant_state_writer_publish_mode, false);
            this.participant_proxy_reader.ToNative(sample.participant_proxy_reader, false);
            this.participant_proxy_reader_fragmentation_resource_limits.ToNative(sample.participant_proxy_reader_fragmentation_resource_limits, false);
            this.plugin_promiscuity_kind = (DiscoveryPluginPromiscuityKind)sample.plugin_promiscuity_kind;
        }

    }


    // Type plugin for DiscoveryConfigQosPolicy
    internal class DiscoveryConfigQosPolicyPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<DDSMonitoring.DiscoveryConfigQosPolicy, DDSMonitoring.Implementation.DiscoveryConfigQosPolicyUnmanaged> {
        /// <summary>
        /// Registers the managed name global::DDSMonitoring.DiscoveryConfigQosPolicy and builds the
        /// dynamic type with isPublic false. CreateDynamicType therefore asks for the non-public
        /// type factory and passes false to each nested Support lookup.
        /// </summary>
        internal DiscoveryConfigQosPolicyPlugin()
            : base(@"global::DDSMonitoring.DiscoveryConfigQosPolicy", false, CreateDynamicType(false) ) {
        }

        /// <summary>
        /// Builds the dynamic type description of the sample: one StructMember per field. Nested
        /// member types come from each member type's Support singleton and primitive int and bool
        /// types come from the factory, all requested with the same isPublic flag. The result is a
        /// mutable struct named DDSMonitoring::DiscoveryConfigQosPolicy, tied to
        /// DiscoveryConfigQosPolicyUnmanaged through the type support factory. Each call builds a
        /// fresh members array.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(System.Boolean isPublic = true) {
            // isPublic picks which type factory supplies the primitive int and bool member types;
            // the nested Support lookups below receive the same flag, so the whole description is
            // built on one side.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Entries follow the struct's field order, 50 in all, and the third argument is the
            // member ID. IDs 0 to 36 appear in increasing order with 37 to 49 inserted among them.
            // ID 37 belongs to participant_message_reader_reliability_kind. After
            // ignore_default_domain_announcements comes the run 38, 39, 44, 40, 41, 42, 43, 48,
            // 45, 49, 46, 47, and then sedp_rely_on_spdp_only resumes at 25. Each ID from 0 to 49
            // is used once, so the next free ID is 50.
            Renlarex.Types.Dynamic.StructMember[] members = {
                new Renlarex.Types.Dynamic.StructMember(@"participant_liveliness_lease_duration", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_liveliness_assert_period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"remote_participant_purge_kind", DDSMonitoring.RemoteParticipantPurgeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"max_liveliness_loss_detection_period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"initial_participant_announcements", typeFactory.GetPrimitiveType<int>(), 4, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"min_initial_participant_announcement_period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"max_initial_participant_announcement_period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_reader_resource_limits", DDSMonitoring.BuiltinTopicReaderResourceLimits_tSupport.Instance.GetDynamicTypeInternal(isPublic), 7, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"publication_reader", DDSMonitoring.RtpsReliableReaderProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 8, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"publication_reader_resource_limits", DDSMonitoring.BuiltinTopicReaderResourceLimits_tSupport.Instance.GetDynamicTypeInternal(isPublic), 9, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"subscription_reader", DDSMonitoring.RtpsReliableReaderProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 10, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"subscription_reader_resource_limits", DDSMonitoring.BuiltinTopicReaderResourceLimits_tSupport.Instance.GetDynamicTypeInternal(isPublic), 11, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"publication_writer", DDSMonitoring.RtpsReliableWriterProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 12, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"publication_writer_data_lifecycle", DDSMonitoring.WriterDataLifecycleQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 13, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"subscription_writer", DDSMonitoring.RtpsReliableWriterProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 14, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"subscription_writer_data_lifecycle", DDSMonitoring.WriterDataLifecycleQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 15, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"endpoint_plugin_redundancy_level", typeFactory.GetPrimitiveType<int>(), 16, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"builtin_discovery_plugins", DDSMonitoring.DiscoveryConfigBuiltinPluginKindMaskSupport.Instance.GetDynamicTypeInternal(isPublic), 17, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_message_reader_reliability_kind", DDSMonitoring.ReliabilityQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic), 37, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_message_reader", DDSMonitoring.RtpsReliableReaderProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 18, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_message_writer", DDSMonitoring.RtpsReliableWriterProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 19, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"publication_writer_publish_mode", DDSMonitoring.PublishModeQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 20, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"subscription_writer_publish_mode", DDSMonitoring.PublishModeQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 21, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"asynchronous_publisher", DDSMonitoring.AsynchronousPublisherQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 22, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"default_domain_announcement_period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 23, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"ignore_default_domain_announcements", typeFactory.GetPrimitiveType<bool>(), 24, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"service_request_writer", DDSMonitoring.RtpsReliableWriterProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 38, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"service_request_writer_data_lifecycle", DDSMonitoring.WriterDataLifecycleQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 39, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"service_request_writer_publish_mode", DDSMonitoring.PublishModeQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 44, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"service_request_reader", DDSMonitoring.RtpsReliableReaderProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 40, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"locator_reachability_assert_period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 41, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"locator_reachability_lease_duration", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 42, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"locator_reachability_change_detection_period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 43, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"secure_volatile_writer", DDSMonitoring.RtpsReliableWriterProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 48, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"secure_volatile_writer_publish_mode", DDSMonitoring.PublishModeQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 45, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"secure_volatile_reader", DDSMonitoring.RtpsReliableReaderProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 49, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"endpoint_type_object_lb_serialization_threshold", typeFactory.GetPrimitiveType<int>(), 46, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"dns_tracker_polling_period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 47, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"sedp_rely_on_spdp_only", typeFactory.GetPrimitiveType<bool>(), 25, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"publication_writer_latency_budget", DDSMonitoring.LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 26, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"publication_writer_push_on_write", typeFactory.GetPrimitiveType<bool>(), 27, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"subscription_writer_latency_budget", DDSMonitoring.LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 28, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"subscription_writer_push_on_write", typeFactory.GetPrimitiveType<bool>(), 29, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_state_writer", DDSMonitoring.RtpsReliableWriterProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 30, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_state_writer_latency_budget", DDSMonitoring.LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 31, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_state_writer_push_on_write", typeFactory.GetPrimitiveType<bool>(), 32, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_state_writer_publish_mode", DDSMonitoring.PublishModeQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 33, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_proxy_reader", DDSMonitoring.RtpsReliableReaderProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic), 34, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"participant_proxy_reader_fragmentation_resource_limits", DDSMonitoring.DiscoveryBuiltinReaderFragmentationResourceLimits_tSupport.Instance.GetDynamicTypeInternal(isPublic), 35, false, false, false),
                new Renlarex.Types.Dynamic.StructMember(@"plugin_promiscuity_kind", DDSMonitoring.DiscoveryPluginPromiscuityKindSupport.Instance.GetDynamicTypeInternal(isPublic), 36, false, false, false)            };
            // Under the XTypes rules, mutable extensibility matches members by member ID rather
            // than by position when samples are exchanged. That is why the IDs above need to stay
            // stable while list position need not follow them. CreateTypeWithAccessInfo pairs the
            // built struct with DiscoveryConfigQosPolicyUnmanaged as the value type the plugin
            // converts through.
            return typeSupportFactory.CreateTypeWithAccessInfo<DiscoveryConfigQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                        .WithName(@"DDSMonitoring::DiscoveryConfigQosPolicy")
                        .AddMembers(members)
            );
        }

    }

}
