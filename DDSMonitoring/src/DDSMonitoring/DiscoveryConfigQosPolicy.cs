/*
 * Holds one discovery configuration as 50 public properties: durations, reader and writer protocol
 * settings, resource limits, publish modes, latency budgets, three kind values, four ints and five
 * bools. The parameterless constructor fills every non-scalar property through its type's
 * parameterless constructor and sets the three kind defaults. The 50-argument constructor stores
 * what it is given, in declaration order. The copy constructor, which Clone wraps, rebuilds each
 * nested member with that member type's copy constructor. Equals and GetHashCode cover all 50
 * properties, so a new property must be added to the declarations, all three constructors, Equals
 * and GetHashCode together.
 */
using System;
using Omg.Types;
using Renlarex.Types;
using Renlarex.Types.Dds;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class DiscoveryConfigQosPolicy : IDataTransportType
                          , ICloneable, IEquatable<DiscoveryConfigQosPolicy>
    {
        /// <summary>
        /// Like each of the ten Duration_t properties here, this one is set from Duration_t's
        /// parameterless constructor by default and rebuilt with new Duration_t(other...) when
        /// copied. It is compared through Duration_t.Equals, so two policies holding equal but
        /// separate durations still count as equal.
        /// </summary>
        public Duration_t participant_liveliness_lease_duration { get; set; }
        public Duration_t participant_liveliness_assert_period { get; set; }
        /// <summary>
        /// A kind value, copied by plain assignment in the copy constructor rather than rebuilt.
        /// The parameterless constructor sets it to LIVELINESS_BASED_REMOTE_PARTICIPANT_PURGE.
        /// </summary>
        public RemoteParticipantPurgeKind remote_participant_purge_kind { get; set; }
        public Duration_t max_liveliness_loss_detection_period { get; set; }
        /// <summary>
        /// The parameterless constructor never sets this, so a default-built policy holds 0 here.
        /// The copy constructor copies it by assignment, and nothing in this class checks its
        /// range.
        /// </summary>
        public int initial_participant_announcements { get; set; } 
        /// <summary>
        /// The min and max announcement periods are separate properties; no constructor checks that
        /// min is not greater than max.
        /// </summary>
        public Duration_t min_initial_participant_announcement_period { get; set; }
        public Duration_t max_initial_participant_announcement_period { get; set; }
        /// <summary>
        /// One of three BuiltinTopicReaderResourceLimits_t properties, alongside the publication
        /// and subscription reader limits. The copy constructor builds each of them with new
        /// BuiltinTopicReaderResourceLimits_t(...) from the source's member instead of assigning
        /// the source's member directly.
        /// </summary>
        public BuiltinTopicReaderResourceLimits_t participant_reader_resource_limits { get; set; }
        /// <summary>
        /// One of six RtpsReliableReaderProtocol_t properties (publication, subscription,
        /// participant message, service request, secure volatile and participant proxy readers).
        /// Each gets its own instance from the parameterless constructor by default and from the
        /// type's copy constructor when the policy is copied.
        /// </summary>
        public RtpsReliableReaderProtocol_t publication_reader { get; set; }
        public BuiltinTopicReaderResourceLimits_t publication_reader_resource_limits { get; set; }
        public RtpsReliableReaderProtocol_t subscription_reader { get; set; }
        public BuiltinTopicReaderResourceLimits_t subscription_reader_resource_limits { get; set; }
        /// <summary>
        /// One of six RtpsReliableWriterProtocol_t properties (publication, subscription,
        /// participant message, service request, secure volatile and participant state writers).
        /// Each is handled the same way as the reader protocols: built fresh by default, rebuilt on
        /// copy, and compared through the type's own Equals.
        /// </summary>
        public RtpsReliableWriterProtocol_t publication_writer { get; set; }
        /// <summary>
        /// One of three WriterDataLifecycleQosPolicy properties, each paired by name with a writer
        /// protocol property. No code here ties the two together; each is set, copied and compared
        /// on its own.
        /// </summary>
        public WriterDataLifecycleQosPolicy publication_writer_data_lifecycle { get; set; }
        public RtpsReliableWriterProtocol_t subscription_writer { get; set; }
        public WriterDataLifecycleQosPolicy subscription_writer_data_lifecycle { get; set; }
        /// <summary>
        /// This int and builtin_discovery_plugins below are left at 0 by the parameterless
        /// constructor, copied by assignment, and compared and hashed by value; no constructor
        /// validates them.
        /// </summary>
        public int endpoint_plugin_redundancy_level { get; set; } 
        public int builtin_discovery_plugins { get; set; } 
        /// <summary>
        /// The parameterless constructor sets this kind value to BEST_EFFORT_RELIABILITY_QOS. It is
        /// independent of the participant_message_reader protocol object on the next property.
        /// </summary>
        public ReliabilityQosPolicyKind participant_message_reader_reliability_kind { get; set; }
        public RtpsReliableReaderProtocol_t participant_message_reader { get; set; }
        public RtpsReliableWriterProtocol_t participant_message_writer { get; set; }
        /// <summary>
        /// One of five PublishModeQosPolicy properties (publication, subscription, service request,
        /// secure volatile and participant state writers). Each is built by the parameterless
        /// constructor and rebuilt by the copy constructor.
        /// </summary>
        public PublishModeQosPolicy publication_writer_publish_mode { get; set; }
        public PublishModeQosPolicy subscription_writer_publish_mode { get; set; }
        /// <summary>
        /// The only AsynchronousPublisherQosPolicy property. It is built and copied the same way as
        /// the other nested settings.
        /// </summary>
        public AsynchronousPublisherQosPolicy asynchronous_publisher { get; set; }
        public Duration_t default_domain_announcement_period { get; set; }
        /// <summary>
        /// Left false by the parameterless constructor and copied by assignment, as are the other
        /// four bools.
        /// </summary>
        public bool ignore_default_domain_announcements { get; set; } 
        public RtpsReliableWriterProtocol_t service_request_writer { get; set; }
        public WriterDataLifecycleQosPolicy service_request_writer_data_lifecycle { get; set; }
        public PublishModeQosPolicy service_request_writer_publish_mode { get; set; }
        public RtpsReliableReaderProtocol_t service_request_reader { get; set; }
        /// <summary>
        /// These three locator reachability durations are independent properties; nothing in this
        /// class relates them or orders the assert period against the lease duration.
        /// </summary>
        public Duration_t locator_reachability_assert_period { get; set; }
        public Duration_t locator_reachability_lease_duration { get; set; }
        public Duration_t locator_reachability_change_detection_period { get; set; }
        public RtpsReliableWriterProtocol_t secure_volatile_writer { get; set; }
        public PublishModeQosPolicy secure_volatile_writer_publish_mode { get; set; }
        public RtpsReliableReaderProtocol_t secure_volatile_reader { get; set; }
        /// <summary>
        /// An int left at 0 by the parameterless constructor. Like the other ints, it is compared
        /// with int.Equals and added to the hash by value.
        /// </summary>
        public int endpoint_type_object_lb_serialization_threshold { get; set; } 
        public Duration_t dns_tracker_polling_period { get; set; }
        public bool sedp_rely_on_spdp_only { get; set; } 
        /// <summary>
        /// One of three LatencyBudgetQosPolicy properties, each followed by a push_on_write bool
        /// for the same writer. The budget is rebuilt on copy, while the bool is assigned.
        /// </summary>
        public LatencyBudgetQosPolicy publication_writer_latency_budget { get; set; }
        public bool publication_writer_push_on_write { get; set; } 
        public LatencyBudgetQosPolicy subscription_writer_latency_budget { get; set; }
        public bool subscription_writer_push_on_write { get; set; } 
        public RtpsReliableWriterProtocol_t participant_state_writer { get; set; }
        public LatencyBudgetQosPolicy participant_state_writer_latency_budget { get; set; }
        public bool participant_state_writer_push_on_write { get; set; } 
        public PublishModeQosPolicy participant_state_writer_publish_mode { get; set; }
        public RtpsReliableReaderProtocol_t participant_proxy_reader { get; set; }
        /// <summary>
        /// The only DiscoveryBuiltinReaderFragmentationResourceLimits_t property. The copy
        /// constructor rebuilds it through that type's copy constructor.
        /// </summary>
        public DiscoveryBuiltinReaderFragmentationResourceLimits_t participant_proxy_reader_fragmentation_resource_limits { get; set; }
        /// <summary>
        /// The parameterless constructor sets this kind to
        /// DISCOVERYPLUGIN_DISCOVER_MATCHING_REMOTE_ENTITIES_PROMISCUITY, and the copy constructor
        /// assigns it directly.
        /// </summary>
        public DiscoveryPluginPromiscuityKind plugin_promiscuity_kind { get; set; }

        #region Constructors

        /// <summary>
        /// Gives each of the 38 non-scalar properties its own instance from that type's
        /// parameterless constructor, so Equals and GetHashCode on a default-built policy can call
        /// into each member. The four ints and five bools keep 0 and false, and only the three kind
        /// properties get explicit values.
        /// </summary>
        public DiscoveryConfigQosPolicy() {
            participant_liveliness_lease_duration = new Duration_t();
            participant_liveliness_assert_period = new Duration_t();
            // This is the first of the three explicit kind defaults; the others are the
            // participant message reader reliability kind and the plugin promiscuity kind further
            // down.
            remote_participant_purge_kind = RemoteParticipantPurgeKind.LIVELINESS_BASED_REMOTE_PARTICIPANT_PURGE;
            max_liveliness_loss_detection_period = new Duration_t();
            min_initial_participant_announcement_period = new Duration_t();
            max_initial_participant_announcement_period = new Duration_t();
            participant_reader_resource_limits = new BuiltinTopicReaderResourceLimits_t();
            publication_reader = new RtpsReliableReaderProtocol_t();
            publication_reader_resource_limits = new BuiltinTopicReaderResourceLimits_t();
            subscription_reader = new RtpsReliableReaderProtocol_t();
            subscription_reader_resource_limits = new BuiltinTopicReaderResourceLimits_t();
            publication_writer = new RtpsReliableWriterProtocol_t();
            publication_writer_data_lifecycle = new WriterDataLifecycleQosPolicy();
            subscription_writer = new RtpsReliableWriterProtocol_t();
            subscription_writer_data_lifecycle = new WriterDataLifecycleQosPolicy();
            participant_message_reader_reliability_kind = ReliabilityQosPolicyKind.BEST_EFFORT_RELIABILITY_QOS;
            participant_message_reader = new RtpsReliableReaderProtocol_t();
            participant_message_writer = new RtpsReliableWriterProtocol_t();
            publication_writer_publish_mode = new PublishModeQosPolicy();
            subscription_writer_publish_mode = new PublishModeQosPolicy();
            asynchronous_publisher = new AsynchronousPublisherQosPolicy();
            default_domain_announcement_period = new Duration_t();
            service_request_writer = new RtpsReliableWriterProtocol_t();
            service_request_writer_data_lifecycle = new WriterDataLifecycleQosPolicy();
            service_request_writer_publish_mode = new PublishModeQosPolicy();
            service_request_reader = new RtpsReliableReaderProtocol_t();
            locator_reachability_assert_period = new Duration_t();
            locator_reachability_lease_duration = new Duration_t();
            locator_reachability_change_detection_period = new Duration_t();
            secure_volatile_writer = new RtpsReliableWriterProtocol_t();
            secure_volatile_writer_publish_mode = new PublishModeQosPolicy();
            secure_volatile_reader = new RtpsReliableReaderProtocol_t();
            dns_tracker_polling_period = new Duration_t();
            publication_writer_latency_budget = new LatencyBudgetQosPolicy();
            subscription_writer_latency_budget = new LatencyBudgetQosPolicy();
            participant_state_writer = new RtpsReliableWriterProtocol_t();
            participant_state_writer_latency_budget = new LatencyBudgetQosPolicy();
            participant_state_writer_publish_mode = new PublishModeQosPolicy();
            participant_proxy_reader = new RtpsReliableReaderProtocol_t();
            participant_proxy_reader_fragmentation_resource_limits = new DiscoveryBuiltinReaderFragmentationResourceLimits_t();
            plugin_promiscuity_kind = DiscoveryPluginPromiscuityKind.DISCOVERYPLUGIN_DISCOVER_MATCHING_REMOTE_ENTITIES_PROMISCUITY;
        }

        /// <summary>
        /// Assigns each of the 50 arguments to the property of the same name, positionally and in
        /// declaration order. There is no null check and no call to any copy constructor, unlike
        /// the copy constructor below. Because many parameters share a type, swapping two
        /// same-typed arguments, such as two Duration_t periods, compiles and stores them in the
        /// wrong properties.
        /// </summary>
        public DiscoveryConfigQosPolicy(
        Duration_t participant_liveliness_lease_duration, 
        Duration_t participant_liveliness_assert_period, 
        RemoteParticipantPurgeKind remote_participant_purge_kind, 
        Duration_t max_liveliness_loss_detection_period, 
        int initial_participant_announcements, 
        Duration_t min_initial_participant_announcement_period, 
        Duration_t max_initial_participant_announcement_period, 
        BuiltinTopicReaderResourceLimits_t participant_reader_resource_limits, 
        RtpsReliableReaderProtocol_t publication_reader, 
        BuiltinTopicReaderResourceLimits_t publication_reader_resource_limits, 
        RtpsReliableReaderProtocol_t subscription_reader, 
        BuiltinTopicReaderResourceLimits_t subscription_reader_resource_limits, 
        RtpsReliableWriterProtocol_t publication_writer, 
        WriterDataLifecycleQosPolicy publication_writer_data_lifecycle, 
        RtpsReliableWriterProtocol_t subscription_writer, 
        WriterDataLifecycleQosPolicy subscription_writer_data_lifecycle, 
        int endpoint_plugin_redundancy_level, 
        int builtin_discovery_plugins, 
        ReliabilityQosPolicyKind participant_message_reader_reliability_kind, 
        RtpsReliableReaderProtocol_t participant_message_reader, 
        RtpsReliableWriterProtocol_t participant_message_writer, 
        PublishModeQosPolicy publication_writer_publish_mode, 
        PublishModeQosPolicy subscription_writer_publish_mode, 
        AsynchronousPublisherQosPolicy asynchronous_publisher, 
        Duration_t default_domain_announcement_period, 
        bool ignore_default_domain_announcements, 
        RtpsReliableWriterProtocol_t service_request_writer, 
        WriterDataLifecycleQosPolicy service_request_writer_data_lifecycle, 
        PublishModeQosPolicy service_request_writer_publish_mode, 
        RtpsReliableReaderProtocol_t service_request_reader, 
        Duration_t locator_reachability_assert_period, 
        Duration_t locator_reachability_lease_duration, 
        Duration_t locator_reachability_change_detection_period, 
        RtpsReliableWriterProtocol_t secure_volatile_writer, 
        PublishModeQosPolicy secure_volatile_writer_publish_mode, 
        RtpsReliableReaderProtocol_t secure_volatile_reader, 
        int endpoint_type_object_lb_serialization_threshold, 
        Duration_t dns_tracker_polling_period, 
        bool sedp_rely_on_spdp_only, 
        LatencyBudgetQosPolicy publication_writer_latency_budget, 
        bool publication_writer_push_on_write, 
        LatencyBudgetQosPolicy subscription_writer_latency_budget, 
        bool subscription_writer_push_on_write, 
        RtpsReliableWriterProtocol_t participant_state_writer, 
        LatencyBudgetQosPolicy participant_state_writer_latency_budget, 
        bool participant_state_writer_push_on_write, 
        PublishModeQosPolicy participant_state_writer_publish_mode, 
        RtpsReliableReaderProtocol_t participant_proxy_reader, 
        DiscoveryBuiltinReaderFragmentationResourceLimits_t participant_proxy_reader_fragmentation_resource_limits, 
        DiscoveryPluginPromiscuityKind plugin_promiscuity_kind)
        {
            // Several assignments share each line; each pairs a parameter with the property of the
            // same name. The this. qualifier is needed because the parameter names hide the
            // property names.
            this.participant_liveliness_lease_duration = participant_liveliness_lease_duration;this.participant_liveliness_assert_period = participant_liveliness_assert_period;
            this.remote_participant_purge_kind = remote_participant_purge_kind;this.max_liveliness_loss_detection_period = max_liveliness_loss_detection_period;
            this.initial_participant_announcements = initial_participant_announcements;this.min_initial_participant_announcement_period = min_initial_participant_announcement_period;this.max_initial_participant_announcement_period = max_initial_participant_announcement_period;
            this.participant_reader_resource_limits = participant_reader_resource_limits;this.publication_reader = publication_reader;this.publication_reader_resource_limits = publication_reader_resource_limits;
            this.subscription_reader = subscription_reader;this.subscription_reader_resource_limits = subscription_reader_resource_limits;
            this.publication_writer = publication_writer;this.publication_writer_data_lifecycle = publication_writer_data_lifecycle;this.subscription_writer = subscription_writer;this.subscription_writer_data_lifecycle = subscription_writer_data_lifecycle;
            this.endpoint_plugin_redundancy_level = endpoint_plugin_redundancy_level;this.builtin_discovery_plugins = builtin_discovery_plugins;
            this.participant_message_reader_reliability_kind = participant_message_reader_reliability_kind;this.participant_message_reader = participant_message_reader;this.participant_message_writer = participant_message_writer;
            this.publication_writer_publish_mode = publication_writer_publish_mode;this.subscription_writer_publish_mode = subscription_writer_publish_mode;
            this.asynchronous_publisher = asynchronous_publisher;
            this.default_domain_announcement_period = default_domain_announcement_period;this.ignore_default_domain_announcements = ignore_default_domain_announcements;
            this.service_request_writer = service_request_writer;this.service_request_writer_data_lifecycle = service_request_writer_data_lifecycle;this.service_request_writer_publish_mode = service_request_writer_publish_mode;
            this.service_request_reader = service_request_reader;
            this.locator_reachability_assert_period = locator_reachability_assert_period;this.locator_reachability_lease_duration = locator_reachability_lease_duration;this.locator_reachability_change_detection_period = locator_reachability_change_detection_period;
            this.secure_volatile_writer = secure_volatile_writer;this.secure_volatile_writer_publish_mode = secure_volatile_writer_publish_mode;
            this.secure_volatile_reader = secure_volatile_reader;
            this.endpoint_type_object_lb_serialization_threshold = endpoint_type_object_lb_serialization_threshold;
            this.dns_tracker_polling_period = dns_tracker_polling_period;
            this.sedp_rely_on_spdp_only = sedp_rely_on_spdp_only;
            this.publication_writer_latency_budget = publication_writer_latency_budget;this.publication_writer_push_on_write = publication_writer_push_on_write;
            this.subscription_writer_latency_budget = subscription_writer_latency_budget;this.subscription_writer_push_on_write = subscription_writer_push_on_write;
            this.participant_state_writer = participant_state_writer;this.participant_state_writer_latency_budget = participant_state_writer_latency_budget;this.participant_state_writer_push_on_write = participant_state_writer_push_on_write;this.participant_state_writer_publish_mode = participant_state_writer_publish_mode;
            this.participant_proxy_reader = participant_proxy_reader;
            this.participant_proxy_reader_fragmentation_resource_limits = participant_proxy_reader_fragmentation_resource_limits;
            this.plugin_promiscuity_kind = plugin_promiscuity_kind;
        }

        /// <summary>
        /// Builds a copy of other: nested members through each member type's copy constructor, and
        /// kind values, ints and bools by assignment. A null other returns at once without running
        /// the parameterless constructor's defaults, so every property keeps its type's default
        /// value.
        /// </summary>
        public DiscoveryConfigQosPolicy(DiscoveryConfigQosPolicy other) {
            if (other == null) {
                return;
            }
            // Calls the member type's copy constructor instead of assigning other's member, so the
            // new policy gets its own top-level instance for each nested setting; how deep that
            // copy goes is up to each member type.
            participant_liveliness_lease_duration = new Duration_t(other.participant_liveliness_lease_duration);
            participant_liveliness_assert_period = new Duration_t(other.participant_liveliness_assert_period);
            // Kind values, like the ints and bools, are assigned directly instead of being passed
            // to a constructor.
            remote_participant_purge_kind = other.remote_participant_purge_kind;
            max_liveliness_loss_detection_period = new Duration_t(other.max_liveliness_loss_detection_period);
            initial_participant_announcements = other.initial_participant_announcements;
            min_initial_participant_announcement_period = new Duration_t(other.min_initial_participant_announcement_period);
            max_initial_participant_announcement_period = new Duration_t(other.max_initial_participant_announcement_period);
            participant_reader_resource_limits = new BuiltinTopicReaderResourceLimits_t(other.participant_reader_resource_limits);
            publication_reader = new RtpsReliableReaderProtocol_t(other.publication_reader);
            publication_reader_resource_limits = new BuiltinTopicReaderResourceLimits_t(other.publication_reader_resource_limits);
            subscription_reader = new RtpsReliableReaderProtocol_t(other.subscription_reader);
            subscription_reader_resource_limits = new BuiltinTopicReaderResourceLimits_t(other.subscription_reader_resource_limits);
            publication_writer = new RtpsReliableWriterProtocol_t(other.publication_writer);
            publication_writer_data_lifecycle = new WriterDataLifecycleQosPolicy(other.publication_writer_data_lifecycle);
            subscription_writer = new RtpsReliableWriterProtocol_t(other.subscription_writer);
            subscription_writer_data_lifecycle = new WriterDataLifecycleQosPolicy(other.subscription_writer_data_lifecycle);
            endpoint_plugin_redundancy_level = other.endpoint_plugin_redundancy_level;
            builtin_discovery_plugins = other.builtin_discovery_plugins;
            participant_message_reader_reliability_kind = other.participant_message_reader_reliability_kind;
            participant_message_reader = new RtpsReliableReaderProtocol_t(other.participant_message_reader);
            participant_message_writer = new RtpsReliableWriterProtocol_t(other.participant_message_writer);
            publication_writer_publish_mode = new PublishModeQosPolicy(other.publication_writer_publish_mode);
            subscription_writer_publish_mode = new PublishModeQosPolicy(other.subscription_writer_publish_mode);
            asynchronous_publisher = new AsynchronousPublisherQosPolicy(other.asynchronous_publisher);
            default_domain_announcement_period = new Duration_t(other.default_domain_announcement_period);
            ignore_default_domain_announcements = other.ignore_default_domain_announcements;
            service_request_writer = new RtpsReliableWriterProtocol_t(other.service_request_writer);
            service_request_writer_data_lifecycle = new WriterDataLifecycleQosPolicy(other.service_request_writer_data_lifecycle);
            service_request_writer_publish_mode = new PublishModeQosPolicy(other.service_request_writer_publish_mode);
            service_request_reader = new RtpsReliableReaderProtocol_t(other.service_request_reader);
            locator_reachability_assert_period = new Duration_t(other.locator_reachability_assert_period);
            locator_reachability_lease_duration = new Duration_t(other.locator_reachability_lease_duration);
            locator_reachability_change_detection_period = new Duration_t(other.locator_reachability_change_detection_period);
            secure_volatile_writer = new RtpsReliableWriterProtocol_t(other.secure_volatile_writer);
            secure_volatile_writer_publish_mode = new PublishModeQosPolicy(other.secure_volatile_writer_publish_mode);
            secure_volatile_reader = new RtpsReliableReaderProtocol_t(other.secure_volatile_reader);
            endpoint_type_object_lb_serialization_threshold = other.endpoint_type_object_lb_serialization_threshold;
            dns_tracker_polling_period = new Duration_t(other.dns_tracker_polling_period);
            sedp_rely_on_spdp_only = other.sedp_rely_on_spdp_only;
            publication_writer_latency_budget = new LatencyBudgetQosPolicy(other.publication_writer_latency_budget);
            publication_writer_push_on_write = other.publication_writer_push_on_write;
            subscription_writer_latency_budget = new LatencyBudgetQosPolicy(other.subscription_writer_latency_budget);
            subscription_writer_push_on_write = other.subscription_writer_push_on_write;
            participant_state_writer = new RtpsReliableWriterProtocol_t(other.participant_state_writer);
            participant_state_writer_latency_budget = new LatencyBudgetQosPolicy(other.participant_state_writer_latency_budget);
            participant_state_writer_push_on_write = other.participant_state_writer_push_on_write;
            participant_state_writer_publish_mode = new PublishModeQosPolicy(other.participant_state_writer_publish_mode);
            participant_proxy_reader = new RtpsReliableReaderProtocol_t(other.participant_proxy_reader);
            participant_proxy_reader_fragmentation_resource_limits = new DiscoveryBuiltinReaderFragmentationResourceLimits_t(other.participant_proxy_reader_fragmentation_resource_limits);
            plugin_promiscuity_kind = other.plugin_promiscuity_kind;
        }

        /// <summary>
        /// Returns object, as ICloneable requires, so callers must cast the result back to
        /// DiscoveryConfigQosPolicy. The work is done entirely by the copy constructor.
        /// </summary>
        public object Clone()
        {
            return new DiscoveryConfigQosPolicy(this);
        }


        #endregion

        #region Equality

        /// <summary>
        /// Folds all 50 properties into a System.HashCode in declaration order, the same set that
        /// Equals compares. Equal policies therefore hash alike, provided each member type's
        /// GetHashCode agrees with its Equals. Leaving a property out of the hash would stay
        /// consistent but give more collisions, while hashing one that Equals skips would break
        /// consistency. System.HashCode is seeded per process, so the result must not be stored or
        /// sent elsewhere.
        /// </summary>
        public override int GetHashCode() {
            var hashCode = default(HashCode);
            hashCode.Add(participant_liveliness_lease_duration);
            hashCode.Add(participant_liveliness_assert_period);
            hashCode.Add(remote_participant_purge_kind);
            hashCode.Add(max_liveliness_loss_detection_period);
            hashCode.Add(initial_participant_announcements);
            hashCode.Add(min_initial_participant_announcement_period);
            hashCode.Add(max_initial_participant_announcement_period);
            hashCode.Add(participant_reader_resource_limits);
            hashCode.Add(publication_reader);
            hashCode.Add(publication_reader_resource_limits);
            hashCode.Add(subscription_reader);
            hashCode.Add(subscription_reader_resource_limits);
            hashCode.Add(publication_writer);
            hashCode.Add(publication_writer_data_lifecycle);
            hashCode.Add(subscription_writer);
            hashCode.Add(subscription_writer_data_lifecycle);
            hashCode.Add(endpoint_plugin_redundancy_level);
            hashCode.Add(builtin_discovery_plugins);
            hashCode.Add(participant_message_reader_reliability_kind);
            hashCode.Add(participant_message_reader);
            hashCode.Add(participant_message_writer);
            hashCode.Add(publication_writer_publish_mode);
            hashCode.Add(subscription_writer_publish_mode);
            hashCode.Add(asynchronous_publisher);
            hashCode.Add(default_domain_announcement_period);
            hashCode.Add(ignore_default_domain_announcements);
            hashCode.Add(service_request_writer);
            hashCode.Add(service_request_writer_data_lifecycle);
            hashCode.Add(service_request_writer_publish_mode);
            hashCode.Add(service_request_reader);
            hashCode.Add(locator_reachability_assert_period);
            hashCode.Add(locator_reachability_lease_duration);
            hashCode.Add(locator_reachability_change_detection_period);
            hashCode.Add(secure_volatile_writer);
            hashCode.Add(secure_volatile_writer_publish_mode);
            hashCode.Add(secure_volatile_reader);
            hashCode.Add(endpoint_type_object_lb_serialization_threshold);
            hashCode.Add(dns_tracker_polling_period);
            hashCode.Add(sedp_rely_on_spdp_only);
            hashCode.Add(publication_writer_latency_budget);
            hashCode.Add(publication_writer_push_on_write);
            hashCode.Add(subscription_writer_latency_budget);
            hashCode.Add(subscription_writer_push_on_write);
            hashCode.Add(participant_state_writer);
            hashCode.Add(participant_state_writer_latency_budget);
            hashCode.Add(participant_state_writer_push_on_write);
            hashCode.Add(participant_state_writer_publish_mode);
            hashCode.Add(participant_proxy_reader);
            hashCode.Add(participant_proxy_reader_fragmentation_resource_limits);
            hashCode.Add(plugin_promiscuity_kind);

            return hashCode.ToHashCode();
        }

        /// <summary>
        /// A null other gives false, and the same instance gives true, before any member is
        /// compared.
        /// </summary>
        public bool Equals(DiscoveryConfigQosPolicy other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Compares all 50 properties joined by &&, in declaration order, and stops at the
            // first mismatch. Each comparison calls Equals on this instance's member, so this
            // instance's nested members are expected to be non-null. For example, two
            // default-built policies that differ only in sedp_rely_on_spdp_only pass the first 38
            // comparisons and fail on that bool.
            return participant_liveliness_lease_duration.Equals(other.participant_liveliness_lease_duration) && participant_liveliness_assert_period.Equals(other.participant_liveliness_assert_period) && remote_participant_purge_kind.Equals(other.remote_participant_purge_kind) && max_liveliness_loss_detection_period.Equals(other.max_liveliness_loss_detection_period) && initial_participant_announcements.Equals(other.initial_participant_announcements) && min_initial_participant_announcement_period.Equals(other.min_initial_participant_announcement_period) && max_initial_participant_announcement_period.Equals(other.max_initial_participant_announcement_period) && participant_reader_resource_limits.Equals(other.participant_reader_resource_limits) && publication_reader.Equals(other.publication_reader) && publication_reader_resource_limits.Equals(other.publication_reader_resource_limits) && subscription_reader.Equals(other.subscription_reader) && subscription_reader_resource_limits.Equals(other.subscription_reader_resource_limits) && publication_writer.Equals(other.publication_writer) && publication_writer_data_lifecycle.Equals(other.publication_writer_data_lifecycle) && subscription_writer.Equals(other.subscription_writer) && subscription_writer_data_lifecycle.Equals(other.subscription_writer_data_lifecycle) && endpoint_plugin_redundancy_level.Equals(other.endpoint_plugin_redundancy_level) && builtin_discovery_plugins.Equals(other.builtin_discovery_plugins) && participant_message_reader_reliability_kind.Equals(other.participant_message_reader_reliability_kind) && participant_message_reader.Equals(other.participant_message_reader) && participant_message_writer.Equals(other.participant_message_writer) && publication_writer_publish_mode.Equals(other.publication_writer_publish_mode) && subscription_writer_publish_mode.Equals(other.subscription_writer_publish_mode) && asynchronous_publisher.Equals(other.asynchronous_publisher) && default_domain_announcement_period.Equals(other.default_domain_announcement_period) && ignore_default_domain_announcements.Equals(other.ignore_default_domain_announcements) && service_request_writer.Equals(other.service_request_writer) && service_request_writer_data_lifecycle.Equals(other.service_request_writer_data_lifecycle) && service_request_writer_publish_mode.Equals(other.service_request_writer_publish_mode) && service_request_reader.Equals(other.service_request_reader) && locator_reachability_assert_period.Equals(other.locator_reachability_assert_period) && locator_reachability_lease_duration.Equals(other.locator_reachability_lease_duration) && locator_reachability_change_detection_period.Equals(other.locator_reachability_change_detection_period) && secure_volatile_writer.Equals(other.secure_volatile_writer) && secure_volatile_writer_publish_mode.Equals(other.secure_volatile_writer_publish_mode) && secure_volatile_reader.Equals(other.secure_volatile_reader) && endpoint_type_object_lb_serialization_threshold.Equals(other.endpoint_type_object_lb_serialization_threshold) && dns_tracker_polling_period.Equals(other.dns_tracker_polling_period) && sedp_rely_on_spdp_only.Equals(other.sedp_rely_on_spdp_only) && publication_writer_latency_budget.Equals(other.publication_writer_latency_budget) && publication_writer_push_on_write.Equals(other.publication_writer_push_on_write) && subscription_writer_latency_budget.Equals(other.subscription_writer_latency_budget) && subscription_writer_push_on_write.Equals(other.subscription_writer_push_on_write) && participant_state_writer.Equals(other.participant_state_writer) && participant_state_writer_latency_budget.Equals(other.participant_state_writer_latency_budget) && participant_state_writer_push_on_write.Equals(other.participant_state_writer_push_on_write) && participant_state_writer_publish_mode.Equals(other.participant_state_writer_publish_mode) && participant_proxy_reader.Equals(other.participant_proxy_reader) && participant_proxy_reader_fragmentation_resource_limits.Equals(other.participant_proxy_reader_fragmentation_resource_limits) && plugin_promiscuity_kind.Equals(other.plugin_promiscuity_kind);
        }

        /// <summary>
        /// The as cast yields null for any object that is not a DiscoveryConfigQosPolicy, and the
        /// typed overload turns that null into false.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as DiscoveryConfigQosPolicy);
        }

        #endregion

        #region ToString

        /// <summary>
        /// Formatting is delegated to the DiscoveryConfigQosPolicySupport singleton; no property is
        /// read here.
        /// </summary>
        public override string ToString() {
            return DiscoveryConfigQosPolicySupport.Instance.ToString(this);
        }

        #endregion
    }
}
