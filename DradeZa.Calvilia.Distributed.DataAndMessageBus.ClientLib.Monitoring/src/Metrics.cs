/*
 * Defines the metric names, descriptions and label keys for monitoring bus managers, publishers,
 * subscribers, topics, data writers and data readers, and hands out cached gauge and string-info
 * metric configurations built from them. A caller picks a NAME/DESCRIPTION pair of constants,
 * fills a LabelsInfo with the owning bus manager and optional entity and topic, and calls
 * GetGaugeMetric or GetStringInfoMetric. Each method checks the manager fields, builds a MetricKey
 * and an ordered label list, then looks the key up in a static concurrent dictionary and creates a
 * configuration only when no equal key is stored yet. The two dictionaries are shared by all
 * threads and callers for the life of the process, so each later request with an equal key gets
 * back the instance that was stored first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring
{
    /// <summary>
    /// Static holder for the whole assembly: the constants are compile-time strings, and the two
    /// caches below are static fields that start empty and fill as callers ask for metrics. Nothing
    /// in this class removes an entry from either cache, so a configuration stays cached once
    /// created and later lookups with an equal key get that same instance. The region names say
    /// private, but the members are internal and can be read from anywhere in this assembly.
    /// </summary>
    internal static class Metrics
    {
        #region Private Constants

        #region Generic Constants
        internal const string NO_CONFIGURED_STRINGINFO_VALUE = "No configured";
        #endregion

        #region Transport Prefixes

        /// <summary>
        /// Short lower-case transport aliases. The same fragments appear inside the TCP transport
        /// metric names further down, such as has_tcplan_transport, has_utcpwan_transport and
        /// dtcpwan_binding_port, so a rename here and in those names should be kept in step.
        /// </summary>
        internal const string TCP_LAN_TRANSPORT_ALIAS = "tcplan";
        internal const string UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS = "utcpwan";
        internal const string DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS = "dtcpwan";

        #endregion

        #region Labels

        /// <summary>
        /// Label keys attached to each configuration built below. The manager handle, name and
        /// domain id keys are always added, in that order. The entity handle, entity kind and topic
        /// name keys follow only when LabelsInfo supplies a value that is not blank or zero. A
        /// series for a bus manager alone therefore carries three labels, and one for a topic-bound
        /// entity can carry up to six.
        /// </summary>
        internal const string MANAGER_HANDLE_LABEL = "manager_handle";
        internal const string MANAGER_NAME_LABEL = "manager_name";
        /// <summary>
        /// The domain id label value is the integer BusDomainId written with the invariant culture,
        /// so it is plain digits whatever the thread culture is; for example 42 becomes "42".
        /// </summary>
        internal const string MANAGER_DOMAIN_ID_LABEL = "domain_id";
        internal const string ENTITY_HANDLE_LABEL = "entity_handle";
        internal const string ENTITY_KIND_LABEL = "entity_kind";
        internal const string TOPIC_NAME_LABEL = "topic_name";

        #endregion

        #region Connection Status

        /// <summary>
        /// Metric names and descriptions come in NAME/DESCRIPTION pairs. A caller passes both
        /// strings to GetGaugeMetric or GetStringInfoMetric: the name becomes part of the cache key
        /// and is given to the new configuration, and the description is given to the configuration
        /// only. Each name in this class starts with calvilia_distributed_dmb_ and joins lower-case
        /// words with underscores.
        /// </summary>
        internal const string BUSMANAGER_CONNECTION_STATUS_METRIC_NAME = "calvilia_distributed_dmb_connection_status";
        internal const string BUSMANAGER_CONNECTION_STATUS_METRIC_DESCRIPTION = "The current BusNetworkManager connection status.";

        #endregion

        #region BusManager

        /// <summary>
        /// Bus-manager level metrics. When the entity handle is blank, the entity kind is zero and
        /// the topic name is blank in LabelsInfo, these series carry only the three manager labels,
        /// so each bus manager gets one series per metric name.
        /// </summary>
        internal const string BUSMANAGER_NAME_METRIC_NAME = "calvilia_distributed_dmb_manager_name";
        internal const string BUSMANAGER_NAME_METRIC_DESCRIPTION = "The current BusNetworkManager name.";

        internal const string BUSMANAGER_ROLE_NAME_METRIC_NAME = "calvilia_distributed_dmb_role_name";
        internal const string BUSMANAGER_ROLE_NAME_METRIC_DESCRIPTION = "The current BusNetworkManager role name.";

        /// <summary>
        /// Automatic failback and automatic failover values are separate names, so each gets its
        /// own cache entry and series even for the same manager labels.
        /// </summary>
        internal const string BUSMANAGER_AUTOFAILBACK_METRIC_NAME = "calvilia_distributed_dmb_autofailback";
        internal const string BUSMANAGER_AUTOFAILBACK_METRIC_DESCRIPTION = "The current BusNetworkManager automatic failback value.";

        internal const string BUSMANAGER_AUTOFAILOVER_METRIC_NAME = "calvilia_distributed_dmb_autofailover";
        internal const string BUSMANAGER_AUTOFAILOVER_METRIC_DESCRIPTION = "The current BusNetworkManager automatic failover value.";

        internal const string BUSMANAGER_DOMAINID_METRIC_NAME = "calvilia_distributed_dmb_domain_id";
        internal const string BUSMANAGER_DOMAINID_METRIC_DESCRIPTION = "The current BusNetworkManager domain ID.";

        /// <summary>
        /// Failover/failback mode, failover stratum and failover support are reported as three
        /// separate metrics rather than one combined value.
        /// </summary>
        internal const string BUSMANAGER_FOFB_MODE_METRIC_NAME = "calvilia_distributed_dmb_fofb_mode";
        internal const string BUSMANAGER_FOFB_MODE_METRIC_DESCRIPTION = "The current BusNetworkManager failover/failback mode value.";

        internal const string BUSMANAGER_FO_STRATUM_METRIC_NAME = "calvilia_distributed_dmb_fo_stratum";
        internal const string BUSMANAGER_FO_STRATUM_METRIC_DESCRIPTION = "The current BusNetworkManager failover stratum value.";

        internal const string BUSMANAGER_FO_SUPPORT_METRIC_NAME = "calvilia_distributed_dmb_fo_support";
        internal const string BUSMANAGER_FO_SUPPORT_METRIC_DESCRIPTION = "The current BusNetworkManager failover support value.";

        /// <summary>
        /// The is-master, matched peers count, bus partitions and peer list metrics follow. Per
        /// their descriptions, they report the manager's current state, not running totals.
        /// </summary>
        internal const string BUSMANAGER_IS_MASTER_METRIC_NAME = "calvilia_distributed_dmb_is_master";
        internal const string BUSMANAGER_IS_MASTER_METRIC_DESCRIPTION = "The current BusNetworkManager is master value.";

        internal const string BUSMANAGER_MATCHED_PEERS_COUNT_METRIC_NAME = "calvilia_distributed_dmb_matched_peers_count";
        internal const string BUSMANAGER_MATCHED_PEERS_COUNT_METRIC_DESCRIPTION = "The current BusNetworkManager matched peers count value.";

        internal const string BUSMANAGER_PARTITIONS_METRIC_NAME = "calvilia_distributed_dmb_bus_partitions";
        internal const string BUSMANAGER_PARTITIONS_METRIC_DESCRIPTION = "The current BusNetworkManager bus partitions value.";

        internal const string BUSMANAGER_PEERS_LIST_METRIC_NAME = "calvilia_distributed_dmb_peer_list";
        internal const string BUSMANAGER_PEERS_LIST_METRIC_DESCRIPTION = "The current BusNetworkManager peer list value.";

        internal const string BUSMANAGER_HAS_TRANSPORTS_METRIC_NAME = "calvilia_distributed_dmb_has_transports";
        internal const string BUSMANAGER_HAS_TRANSPORTS_METRIC_DESCRIPTION = "The current BusNetworkManager has user defined transports value.";

        /// <summary>
        /// Transport metrics, set per transport: whether a user-defined transport exists, whether
        /// it is used for discovery, and for UDPv4 and UDPv6 whether multicast is supported. The
        /// shared memory, UDPv4, UDPv6, TCP LAN and the two TCP WAN transports each get their own
        /// names.
        /// </summary>
        internal const string BUSMANAGER_HAS_SHMEM_TRANSPORT_METRIC_NAME = "calvilia_distributed_dmb_has_shmem_transport";
        internal const string BUSMANAGER_HAS_SHMEM_TRANSPORT_METRIC_DESCRIPTION = "The current BusNetworkManager has user defined shared memory transport value.";

        internal const string BUSMANAGER_SHMEM_USED_FOR_DISCOVERY_METRIC_NAME = "calvilia_distributed_dmb_shmem_used_for_discovery";
        internal const string BUSMANAGER_SHMEM_USED_FOR_DISCOVERY_METRIC_DESCRIPTION = "The current BusNetworkManager uses Shared Memory transport for discovery.";

        internal const string BUSMANAGER_HAS_UDPV4_TRANSPORT_METRIC_NAME = "calvilia_distributed_dmb_has_udpv4_transport";
        internal const string BUSMANAGER_HAS_UDPV4_TRANSPORT_METRIC_DESCRIPTION = "The current BusNetworkManager has user defined UDPv4 transport value.";

        internal const string BUSMANAGER_UDPV4_USED_FOR_DISCOVERY_METRIC_NAME = "calvilia_distributed_dmb_udpv4_used_for_discovery";
        internal const string BUSMANAGER_UDPV4_USED_FOR_DISCOVERY_METRIC_DESCRIPTION = "The current BusNetworkManager uses UDPv4 transport for discovery.";

        internal const string BUSMANAGER_UDPV4_HAS_MULTICAST_SUPPORT_METRIC_NAME = "calvilia_distributed_dmb_udpv4_has_multicast_support";
        internal const string BUSMANAGER_UDPV4_HAS_MULTICAST_SUPPORT_METRIC_DESCRIPTION = "The current BusNetworkManager UDPv4 transport has multicast support.";

        internal const string BUSMANAGER_HAS_UDPV6_TRANSPORT_METRIC_NAME = "calvilia_distributed_dmb_has_udpv6_transport";
        internal const string BUSMANAGER_HAS_UDPV6_TRANSPORT_METRIC_DESCRIPTION = "The current BusNetworkManager has user defined UDPv6 transport value.";

        internal const string BUSMANAGER_UDPV6_USED_FOR_DISCOVERY_METRIC_NAME = "calvilia_distributed_dmb_udpv6_used_for_discovery";
        internal const string BUSMANAGER_UDPV6_USED_FOR_DISCOVERY_METRIC_DESCRIPTION = "The current BusNetworkManager uses UDPv6 transport for discovery.";

        internal const string BUSMANAGER_UDPV6_HAS_MULTICAST_SUPPORT_METRIC_NAME = "calvilia_distributed_dmb_udpv6_has_multicast_support";
        internal const string BUSMANAGER_UDPV6_HAS_MULTICAST_SUPPORT_METRIC_DESCRIPTION = "The current BusNetworkManager UDPv6 transport has multicast support.";

        internal const string BUSMANAGER_HAS_TCPLAN_TRANSPORT_METRIC_NAME = "calvilia_distributed_dmb_has_tcplan_transport";
        internal const string BUSMANAGER_HAS_TCPLAN_TRANSPORT_METRIC_DESCRIPTION = "The current BusNetworkManager has user defined TCP LAN transport value.";

        internal const string BUSMANAGER_TCPLAN_USED_FOR_DISCOVERY_METRIC_NAME = "calvilia_distributed_dmb_tcplan_used_for_discovery";
        internal const string BUSMANAGER_TCPLAN_USED_FOR_DISCOVERY_METRIC_DESCRIPTION = "The current BusNetworkManager uses TCP LAN transport for discovery.";

        /// <summary>
        /// TCP LAN binding port. Among the TCP transports, only the LAN one and the discoverable
        /// WAN one have a binding port metric here.
        /// </summary>
        internal const string BUSMANAGER_TCPLAN_BINDING_PORT_METRIC_NAME = "calvilia_distributed_dmb_tcplan_binding_port";
        internal const string BUSMANAGER_TCPLAN_BINDING_PORT_METRIC_DESCRIPTION = "The current BusNetworkManager TCP LAN binding port value.";

        /// <summary>
        /// Undiscoverable TCP WAN transport: only presence and discovery use are reported. The
        /// discoverable variant below also reports binding port, public port and public address.
        /// </summary>
        internal const string BUSMANAGER_HAS_UNDIS_TCP_WAN_TRANSPORT_METRIC_NAME = "calvilia_distributed_dmb_has_utcpwan_transport";
        internal const string BUSMANAGER_HAS_UNDIS_TCP_WAN_TRANSPORT_METRIC_DESCRIPTION = "The current BusNetworkManager has user defined Undiscoverable TCP WAN transport value.";

        internal const string BUSMANAGER_UNDIS_TCP_WAN_USED_FOR_DISCOVERY_METRIC_NAME = "calvilia_distributed_dmb_utcpwan_used_for_discovery";
        internal const string BUSMANAGER_UNDIS_TCP_WAN_USED_FOR_DISCOVERY_METRIC_DESCRIPTION = "The current BusNetworkManager uses Undiscoverable TCP WAN transport for discovery.";

        internal const string BUSMANAGER_HAS_DIS_TCP_WAN_TRANSPORT_METRIC_NAME = "calvilia_distributed_dmb_has_dtcpwan_transport";
        internal const string BUSMANAGER_HAS_DIS_TCP_WAN_TRANSPORT_METRIC_DESCRIPTION = "The current BusNetworkManager has user defined discoverable TCP WAN transport value.";

        internal const string BUSMANAGER_DIS_TCP_WAN_USED_FOR_DISCOVERY_METRIC_NAME = "calvilia_distributed_dmb_dtcpwan_used_for_discovery";
        internal const string BUSMANAGER_DIS_TCP_WAN_USED_FOR_DISCOVERY_METRIC_DESCRIPTION = "The current BusNetworkManager uses Discoverable TCP WAN transport for discovery.";

        internal const string BUSMANAGER_DIS_TCP_WAN_BINDING_PORT_METRIC_NAME = "calvilia_distributed_dmb_dtcpwan_binding_port";
        internal const string BUSMANAGER_DIS_TCP_WAN_BINDING_PORT_METRIC_DESCRIPTION = "The current BusNetworkManager Discoverable TCP WAN binding port value.";

        internal const string BUSMANAGER_DIS_TCP_WAN_PUBLIC_PORT_METRIC_NAME = "calvilia_distributed_dmb_dtcpwan_public_port";
        internal const string BUSMANAGER_DIS_TCP_WAN_PUBLIC_PORT_METRIC_DESCRIPTION = "The current BusNetworkManager Discoverable TCP WAN public port value.";

        /// <summary>
        /// Public address of the discoverable TCP WAN transport. Unlike the port numbers beside it,
        /// the description speaks of an address value.
        /// </summary>
        internal const string BUSMANAGER_DIS_TCP_WAN_PUBLIC_ADDRESS_METRIC_NAME = "calvilia_distributed_dmb_dtcpwan_public_address";
        internal const string BUSMANAGER_DIS_TCP_WAN_PUBLIC_ADDRESS_METRIC_DESCRIPTION = "The current BusNetworkManager Discoverable TCP WAN public address value.";

        /// <summary>
        /// Host ID and process ID of the bus manager follow, then counts of remote participants,
        /// readers and writers, one metric name each.
        /// </summary>
        internal const string BUSMANAGER_HOSTID_METRIC_NAME = "calvilia_distributed_dmb_host_id";
        internal const string BUSMANAGER_HOSTID_METRIC_DESCRIPTION = "The current BusNetworkManager Host ID value.";

        internal const string BUSMANAGER_PROCESSID_METRIC_NAME = "calvilia_distributed_dmb_process_id";
        internal const string BUSMANAGER_PROCESSID_METRIC_DESCRIPTION = "The current BusNetworkManager Process ID value.";

        internal const string BUSMANAGER_REMOTE_PARTICIPANT_COUNT_METRIC_NAME = "calvilia_distributed_dmb_remote_participant_count";
        internal const string BUSMANAGER_REMOTE_PARTICIPANT_COUNT_METRIC_DESCRIPTION = "The current BusNetworkManager Remote Participant Count value.";

        internal const string BUSMANAGER_REMOTE_READER_COUNT_METRIC_NAME = "calvilia_distributed_dmb_remote_reader_count";
        internal const string BUSMANAGER_REMOTE_READER_COUNT_METRIC_DESCRIPTION = "The current BusNetworkManager Remote Reader Count value.";

        internal const string BUSMANAGER_REMOTE_WRITER_COUNT_METRIC_NAME = "calvilia_distributed_dmb_remote_writer_count";
        internal const string BUSMANAGER_REMOTE_WRITER_COUNT_METRIC_DESCRIPTION = "The current BusNetworkManager Remote Writer Count value.";
        #endregion

        #region Publisher

        /// <summary>
        /// Publisher and subscriber coherent group metrics differ only in the publisher/subscriber
        /// word in the name, so the two produce separate series for the same labels.
        /// </summary>
        internal const string PUBLISHER_COHERENT_GROUP_METRIC_NAME = "calvilia_distributed_dmb_publisher_coherent_group";
        internal const string PUBLISHER_COHERENT_GROUP_METRIC_DESCRIPTION = "The current Publisher Coherent Group value.";

        #endregion

        #region Subscriber

        internal const string SUBSCRIBER_COHERENT_GROUP_METRIC_NAME = "calvilia_distributed_dmb_subscriber_coherent_group";
        internal const string SUBSCRIBER_COHERENT_GROUP_METRIC_DESCRIPTION = "The current Subscriber Coherent Group value.";

        #endregion

        #region Topic

        /// <summary>
        /// Topic metrics. Callers usually fill TopicName in LabelsInfo for these, and a non-blank
        /// topic name adds the topic_name label and also changes the cache key.
        /// </summary>
        internal const string TOPIC_NAME_METRIC_NAME = "calvilia_distributed_dmb_topic_name";
        internal const string TOPIC_NAME_METRIC_DESCRIPTION = "The current topic name value.";

        internal const string TOPIC_TYPE_NAME_METRIC_NAME = "calvilia_distributed_dmb_topic_type_name";
        internal const string TOPIC_TYPE_NAME_METRIC_DESCRIPTION = "The current topic type name value.";

        internal const string TOPIC_TYPE_SIZE_METRIC_NAME = "calvilia_distributed_dmb_topic_type_size";
        internal const string TOPIC_TYPE_SIZE_METRIC_DESCRIPTION = "The current topic type serialized size value.";

        /// <summary>
        /// Status counters come as a total plus a matching _change metric that, per its
        /// description, reports the change in that total. The two names differ, so one entity gets
        /// two separate cache entries and series for them.
        /// </summary>
        internal const string TOPIC_INCONSISTENT_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_topic_inconsistent_status_total_count";
        internal const string TOPIC_INCONSISTENT_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current topic inconsistent status total count value.";

        internal const string TOPIC_INCONSISTENT_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_topic_inconsistent_status_total_count_change";
        internal const string TOPIC_INCONSISTENT_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current topic inconsistent status total count change value.";

        #endregion

        #region Writer

        /// <summary>
        /// Writer metrics. Serialized key maximum size and sample maximum and minimum sizes come
        /// first. The reader section repeats this set under reader_ names, so writer and reader
        /// entries never share a key even when the rest of the labels match.
        /// </summary>
        internal const string WRITER_KEY_MAX_SIZE_METRIC_NAME = "calvilia_distributed_dmb_writer_key_max_size";
        internal const string WRITER_KEY_MAX_SIZE_METRIC_DESCRIPTION = "The current data writer serialized key maximum size value.";

        internal const string WRITER_SAMPLE_MAX_SIZE_METRIC_NAME = "calvilia_distributed_dmb_writer_sample_max_size";
        internal const string WRITER_SAMPLE_MAX_SIZE_METRIC_DESCRIPTION = "The current data writer serialized sample maximum size value.";

        internal const string WRITER_SAMPLE_MIN_SIZE_METRIC_NAME = "calvilia_distributed_dmb_writer_sample_min_size";
        internal const string WRITER_SAMPLE_MIN_SIZE_METRIC_DESCRIPTION = "The current data writer serialized sample minimum size value.";

        /// <summary>
        /// Writer cache status sample count and sample peak: a current value and the highest value
        /// reached, per the descriptions.
        /// </summary>
        internal const string WRITER_CACHE_STATUS_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_cache_status_sample_count";
        internal const string WRITER_CACHE_STATUS_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data writer cache status sample count value.";

        internal const string WRITER_CACHE_STATUS_SAMPLE_PEAK_METRIC_NAME = "calvilia_distributed_dmb_writer_cache_status_sample_peak";
        internal const string WRITER_CACHE_STATUS_SAMPLE_PEAK_METRIC_DESCRIPTION = "The current data writer cache status sample peak value.";

        /// <summary>
        /// Filtered, pulled, pushed, ack, nack, gap and heartbeat traffic each come as a bytes
        /// metric and a count metric, one pair per kind of traffic.
        /// </summary>
        internal const string WRITER_FILTERED_SAMPLE_BYTES_METRIC_NAME = "calvilia_distributed_dmb_writer_filtered_sample_bytes";
        internal const string WRITER_FILTERED_SAMPLE_BYTES_METRIC_DESCRIPTION = "The current data writer filtered sample bytes value.";

        internal const string WRITER_FILTERED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_filtered_sample_count";
        internal const string WRITER_FILTERED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data writer filtered sample count value.";

        /// <summary>
        /// Sequence number metrics come in pairs, plain and virtual, for the first and last
        /// available sample and the first unacknowledged sample. The first unelapsed keep duration
        /// sample has only the plain form.
        /// </summary>
        internal const string WRITER_FIRST_VIRTUAL_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_writer_first_available_sample_virtual_sequence_number";
        internal const string WRITER_FIRST_VIRTUAL_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data writer first available sample virtual sequence number value.";

        internal const string WRITER_FIRST_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_writer_first_available_sample_sequence_number";
        internal const string WRITER_FIRST_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data writer first available sample sequence number value.";

        internal const string WRITER_FIRST_UNACK_SAMPLE_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_writer_first_unacknowledged_sample_sequence_number";
        internal const string WRITER_FIRST_UNACK_SAMPLE_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data writer first unacknowledged sample sequence number value.";

        internal const string WRITER_FIRST_UNACK_SAMPLE_VIRTUAL_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_writer_first_unacknowledged_sample_virtual_sequence_number";
        internal const string WRITER_FIRST_UNACK_SAMPLE_VIRTUAL_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data writer first unacknowledged sample virtual sequence number value.";

        /// <summary>
        /// Each name string is used exactly as written in the cache key and the configuration, so
        /// editing a name here starts a new series under the new name.
        /// </summary>
        internal const string WRITER_FIRST_UNELAPSED_SAMPLE_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_writer_first_unelapsed_keep_duration_sample_sequence_numberr";
        internal const string WRITER_FIRST_UNELAPSED_SAMPLE_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data writer first unelapsed keep duration sample sequence number value.";

        internal const string WRITER_LAST_VIRTUAL_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_writer_last_available_sample_virtual_sequence_number";
        internal const string WRITER_LAST_VIRTUAL_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data writer last available sample virtual sequence number value.";

        internal const string WRITER_LAST_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_writer_last_available_sample_sequence_number";
        internal const string WRITER_LAST_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data writer last available sample sequence number value.";

        internal const string WRITER_PULLED_SAMPLE_BYTES_METRIC_NAME = "calvilia_distributed_dmb_writer_pulled_sample_bytes";
        internal const string WRITER_PULLED_SAMPLE_BYTES_METRIC_DESCRIPTION = "The current data writer pulled sample bytes value.";

        internal const string WRITER_PULLED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_pulled_sample_count";
        internal const string WRITER_PULLED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data writer pulled sample count value.";

        internal const string WRITER_PUSHED_SAMPLE_BYTES_METRIC_NAME = "calvilia_distributed_dmb_writer_pushed_sample_bytes";
        internal const string WRITER_PUSHED_SAMPLE_BYTES_METRIC_DESCRIPTION = "The current data writer pushed sample bytes value.";

        internal const string WRITER_PUSHED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_pushed_sample_count";
        internal const string WRITER_PUSHED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data writer pushed sample count value.";

        /// <summary>
        /// Received ack and nack metrics count what the writer gets back from readers. The reader
        /// section has the matching sent_ack and sent_nack names.
        /// </summary>
        internal const string WRITER_RECEIVED_ACK_BYTES_METRIC_NAME = "calvilia_distributed_dmb_writer_received_ack_bytes";
        internal const string WRITER_RECEIVED_ACK_BYTES_METRIC_DESCRIPTION = "The current data writer received ack bytes value.";

        internal const string WRITER_RECEIVED_ACK_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_received_ack_count";
        internal const string WRITER_RECEIVED_ACK_COUNT_METRIC_DESCRIPTION = "The current data writer received ack count value.";

        internal const string WRITER_RECEIVED_NACK_BYTES_METRIC_NAME = "calvilia_distributed_dmb_writer_received_nack_bytes";
        internal const string WRITER_RECEIVED_NACK_BYTES_METRIC_DESCRIPTION = "The current data writer received nack bytes value.";

        internal const string WRITER_RECEIVED_NACK_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_received_nack_count";
        internal const string WRITER_RECEIVED_NACK_COUNT_METRIC_DESCRIPTION = "The current data writer received nack count value.";

        /// <summary>
        /// Rejected sample count and send window size are single values with no bytes partner and
        /// no _change partner.
        /// </summary>
        internal const string WRITER_REJECTED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_rejected_sample_count";
        internal const string WRITER_REJECTED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data writer rejected sample count value.";

        internal const string WRITER_SEND_WINDOW_SIZE_METRIC_NAME = "calvilia_distributed_dmb_writer_send_window_size";
        internal const string WRITER_SEND_WINDOW_SIZE_METRIC_DESCRIPTION = "The current data writer send window size value.";

        internal const string WRITER_SENT_GAP_BYTES_METRIC_NAME = "calvilia_distributed_dmb_writer_sent_gap_bytes";
        internal const string WRITER_SENT_GAP_BYTES_METRIC_DESCRIPTION = "The current data writer sent gap bytes value.";

        internal const string WRITER_SENT_GAP_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_sent_gap_count";
        internal const string WRITER_SENT_GAP_COUNT_METRIC_DESCRIPTION = "The current data writer sent gap count value.";

        internal const string WRITER_SENT_HEARTBEAT_BYTES_METRIC_NAME = "calvilia_distributed_dmb_writer_sent_heartbeat_bytes";
        internal const string WRITER_SENT_HEARTBEAT_BYTES_METRIC_DESCRIPTION = "The current data writer sent heartbeat bytes value.";

        internal const string WRITER_SENT_HEARTBEAT_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_sent_heartbeat_count";
        internal const string WRITER_SENT_HEARTBEAT_COUNT_METRIC_DESCRIPTION = "The current data writer sent heartbeat count value.";

        /// <summary>
        /// Writer status totals follow: liveliness lost, offered deadline missed, offered
        /// incompatible QoS and publication matched. Each has a _change partner using the same
        /// pairing as the topic counters.
        /// </summary>
        internal const string WRITER_LIVELINESS_LOST_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_liveliness_lost_status_total_count";
        internal const string WRITER_LIVELINESS_LOST_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data writer liveliness lost status total count value.";

        internal const string WRITER_LIVELINESS_LOST_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_liveliness_lost_status_total_count_change";
        internal const string WRITER_LIVELINESS_LOST_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer liveliness lost status total count change value.";

        internal const string WRITER_OFFERED_DEADLINE_MISSED_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_offered_deadline_missed_status_total_count";
        internal const string WRITER_OFFERED_DEADLINE_MISSED_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data writer offered deadline missed status total count value.";

        internal const string WRITER_OFFERED_DEADLINE_MISSED_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_offered_deadline_missed_status_total_count_change";
        internal const string WRITER_OFFERED_DEADLINE_MISSED_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer offered deadline missed status total count change value.";

        /// <summary>
        /// The name string here contains offered_incompatible_qos even though the constant name
        /// does not say OFFERED; what gets registered is the string.
        /// </summary>
        internal const string WRITER_INCOMPATIBLE_QOS_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_offered_incompatible_qos_status_total_count";
        internal const string WRITER_INCOMPATIBLE_QOS_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data writer offered incompatible QoS status total count value.";

        internal const string WRITER_INCOMPATIBLE_QOS_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_offered_incompatible_qos_status_total_count_change";
        internal const string WRITER_INCOMPATIBLE_QOS_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer offered incompatible QoS status total count change value.";

        internal const string WRITER_PUBLICATION_MATCHED_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_publication_matched_status_total_count";
        internal const string WRITER_PUBLICATION_MATCHED_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data writer publication matched status total count value.";

        internal const string WRITER_PUBLICATION_MATCHED_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_publication_matched_status_total_count_change";
        internal const string WRITER_PUBLICATION_MATCHED_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer publication matched status total count change value.";

        /// <summary>
        /// Reliable reader activity changed, inactive count, with its _change partner.
        /// </summary>
        internal const string WRITER_RELIABLE_READER_ACTIVITY_CHANGED_STATUS_INACTIVE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_reader_activity_changed_status_inactive_count";
        internal const string WRITER_RELIABLE_READER_ACTIVITY_CHANGED_STATUS_INACTIVE_COUNT_METRIC_DESCRIPTION = "The current data writer reliable reader activity changed count value.";

        internal const string WRITER_RELIABLE_READER_ACTIVITY_CHANGED_STATUS_INACTIVE_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_reader_activity_changed_status_inactive_count_change";
        internal const string WRITER_RELIABLE_READER_ACTIVITY_CHANGED_STATUS_INACTIVE_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer reliable reader activity changed count change value.";

        /// <summary>
        /// Reliable writer cache changed status, split into empty, full, high watermark and low
        /// watermark totals. Each has a _change partner, and all share the
        /// writer_reliable_writer_cache_changed_status prefix.
        /// </summary>
        internal const string WRITER_EMPTY_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_empty_reliable_writer_cache_total_count";
        internal const string WRITER_EMPTY_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data writer empty reliable writer cache status total count value.";

        internal const string WRITER_EMPTY_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_empty_reliable_writer_cache_total_count_change";
        internal const string WRITER_EMPTY_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer empty reliable writer cache status total count change value.";


        internal const string WRITER_FULL_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_full_reliable_writer_cache_total_count";
        internal const string WRITER_FULL_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data writer full reliable writer cache status total count value.";

        internal const string WRITER_FULL_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_full_reliable_writer_cache_total_count_change";
        internal const string WRITER_FULL_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer full reliable writer cache status total count change value.";


        internal const string WRITER_HIGH_WATERMARK_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_high_watermark_reliable_writer_cache_total_count";
        internal const string WRITER_HIGH_WATERMARK_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data writer high watermark reliable writer cache status total count value.";

        internal const string WRITER_HIGH_WATERMARK_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_high_watermark_reliable_writer_cache_total_count_change";
        internal const string WRITER_HIGH_WATERMARK_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer high watermark reliable writer cache status total count change value.";

        internal const string WRITER_LOW_WATERMARK_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_low_watermark_reliable_writer_cache_total_count";
        internal const string WRITER_LOW_WATERMARK_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data writer low watermark reliable writer cache status total count value.";

        internal const string WRITER_LOW_WATERMARK_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_low_watermark_reliable_writer_cache_total_count_change";
        internal const string WRITER_LOW_WATERMARK_RELIABLE_WRITER_CACHE_STATUS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data writer low watermark reliable writer cache status total count change value.";

        /// <summary>
        /// Unacknowledged sample count and its peak sit under the same reliable writer cache
        /// prefix, but they have no _change partner.
        /// </summary>
        internal const string WRITER_UNACKNOWLEDGED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_unacknowledged_sample_count";
        internal const string WRITER_UNACKNOWLEDGED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data writer reliable writer cache unacknowledged sample count value.";

        internal const string WRITER_UNACKNOWLEDGED_SAMPLE_COUNT_PEAK_METRIC_NAME = "calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_unacknowledged_sample_count_peak";
        internal const string WRITER_UNACKNOWLEDGED_SAMPLE_COUNT_PEAK_METRIC_DESCRIPTION = "The current data writer reliable writer cache unacknowledged sample count peak value.";

        #endregion

        #region Reader

        /// <summary>
        /// Reader metrics. The first is whether the reader is content filtered. Key and sample size
        /// limits follow, mirroring the writer set.
        /// </summary>
        internal const string READER_IS_CONTENT_FILTERED_METRIC_NAME = "calvilia_distributed_dmb_reader_is_content_filtered";
        internal const string READER_IS_CONTENT_FILTERED_METRIC_DESCRIPTION = "The current data reader is content filtered value.";

        internal const string READER_KEY_MAX_SIZE_METRIC_NAME = "calvilia_distributed_dmb_reader_key_max_size";
        internal const string READER_KEY_MAX_SIZE_METRIC_DESCRIPTION = "The current data reader serialized key maximum size value.";

        internal const string READER_SAMPLE_MAX_SIZE_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_max_size";
        internal const string READER_SAMPLE_MAX_SIZE_METRIC_DESCRIPTION = "The current data reader serialized sample maximum size value.";

        internal const string READER_SAMPLE_MIN_SIZE_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_min_size";
        internal const string READER_SAMPLE_MIN_SIZE_METRIC_DESCRIPTION = "The current data reader serialized sample minimum size value.";

        /// <summary>
        /// Reader cache status sample count and its peak. The peak name ends in count_peak, while
        /// the writer's cache peak name ends in sample_peak.
        /// </summary>
        internal const string READER_CACHE_STATUS_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_cache_status_sample_count";
        internal const string READER_CACHE_STATUS_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data reader cache status sample count value.";

        internal const string READER_CACHE_STATUS_SAMPLE_COUNT_PEAK_METRIC_NAME = "calvilia_distributed_dmb_reader_cache_status_sample_count_peak";
        internal const string READER_CACHE_STATUS_SAMPLE_COUNT_PEAK_METRIC_DESCRIPTION = "The current data reader cache status sample count peak value.";

        /// <summary>
        /// Duplicate, filtered, received gap, received heartbeat and received sample traffic each
        /// come as a bytes and count pair. The reader's own acks and nacks appear below as sent
        /// traffic.
        /// </summary>
        internal const string READER_DUPLICATE_SAMPLE_BYTES_METRIC_NAME = "calvilia_distributed_dmb_reader_duplicate_sample_bytes";
        internal const string READER_DUPLICATE_SAMPLE_BYTES_METRIC_DESCRIPTION = "The current data reader duplicate sample bytes value.";

        internal const string READER_DUPLICATE_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_duplicate_sample_count";
        internal const string READER_DUPLICATE_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data reader duplicate sample count value.";

        internal const string READER_FILTERED_SAMPLE_BYTES_METRIC_NAME = "calvilia_distributed_dmb_reader_filtered_sample_bytes";
        internal const string READER_FILTERED_SAMPLE_BYTES_METRIC_DESCRIPTION = "The current data reader filtered sample bytes value.";

        internal const string READER_FILTERED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_filtered_sample_count";
        internal const string READER_FILTERED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data reader filtered sample count value.";

        internal const string READER_RECEIVED_GAP_BYTES_METRIC_NAME = "calvilia_distributed_dmb_reader_received_gap_bytes";
        internal const string READER_RECEIVED_GAP_BYTES_METRIC_DESCRIPTION = "The current data reader received gap bytes value.";

        internal const string READER_RECEIVED_GAP_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_received_gap_count";
        internal const string READER_RECEIVED_GAP_COUNT_METRIC_DESCRIPTION = "The current data reader received gap count value.";

        internal const string READER_RECEIVED_HEARTBEAT_BYTES_METRIC_NAME = "calvilia_distributed_dmb_reader_received_heartbeat_bytes";
        internal const string READER_RECEIVED_HEARTBEAT_BYTES_METRIC_DESCRIPTION = "The current data reader received heartbeat bytes value.";

        internal const string READER_RECEIVED_HEARTBEAT_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_received_heartbeat_count";
        internal const string READER_RECEIVED_HEARTBEAT_COUNT_METRIC_DESCRIPTION = "The current data reader received heartbeat count value.";

        internal const string READER_RECEIVED_SAMPLE_BYTES_METRIC_NAME = "calvilia_distributed_dmb_reader_received_sample_bytes";
        internal const string READER_RECEIVED_SAMPLE_BYTES_METRIC_DESCRIPTION = "The current data reader received sample bytes value.";

        internal const string READER_RECEIVED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_received_sample_count";
        internal const string READER_RECEIVED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data reader received sample count value.";

        /// <summary>
        /// The reader rejected sample count is a separate name from the sample_rejected total
        /// further down, so the two never share a cache entry.
        /// </summary>
        internal const string READER_REJECTED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_rejected_sample_count";
        internal const string READER_REJECTED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data reader rejected sample count value.";

        internal const string READER_SENT_ACK_BYTES_METRIC_NAME = "calvilia_distributed_dmb_reader_sent_ack_bytes";
        internal const string READER_SENT_ACK_BYTES_METRIC_DESCRIPTION = "The current data reader sent ack bytes value.";

        internal const string READER_SENT_ACK_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_sent_ack_count";
        internal const string READER_SENT_ACK_COUNT_METRIC_DESCRIPTION = "The current data reader sent ack count value.";

        internal const string READER_SENT_NACK_BYTES_METRIC_NAME = "calvilia_distributed_dmb_reader_sent_nack_bytes";
        internal const string READER_SENT_NACK_BYTES_METRIC_DESCRIPTION = "The current data reader sent nack bytes value.";

        internal const string READER_SENT_NACK_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_sent_nack_count";
        internal const string READER_SENT_NACK_COUNT_METRIC_DESCRIPTION = "The current data reader sent nack count value.";

        /// <summary>
        /// Uncommitted sample count, then the first available, last available and last committed
        /// sequence numbers. The reader has no virtual sequence number variants.
        /// </summary>
        internal const string READER_UNCOMMITTED_SAMPLE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_uncommitted_sample_count";
        internal const string READER_UNCOMMITTED_SAMPLE_COUNT_METRIC_DESCRIPTION = "The current data reader uncommitted sample count value.";

        internal const string READER_FIRST_AVAILABLE_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_reader_first_available_sample_sequence_number";
        internal const string READER_FIRST_AVAILABLE_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data reader first available sample sequence number value.";

        internal const string READER_LAST_AVAILABLE_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_reader_last_available_sample_sequence_number";
        internal const string READER_LAST_AVAILABLE_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data reader last available sample sequence number value.";

        internal const string READER_LAST_COMMITTED_SEQUENCE_NUMBER_METRIC_NAME = "calvilia_distributed_dmb_reader_last_committed_sample_sequence_number";
        internal const string READER_LAST_COMMITTED_SEQUENCE_NUMBER_METRIC_DESCRIPTION = "The current data reader last committed sample sequence number value.";

        /// <summary>
        /// Liveliness changed, not alive count, with its _change partner, followed by the last
        /// publication handle reported with that status.
        /// </summary>
        internal const string READER_LIVELINESS_NOT_ALIVE_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_liveliness_not_alive_count";
        internal const string READER_LIVELINESS_NOT_ALIVE_COUNT_METRIC_DESCRIPTION = "The current data reader liveliness changed not alive count value.";

        internal const string READER_LIVELINESS_NOT_ALIVE_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_reader_liveliness_not_alive_count_change";
        internal const string READER_LIVELINESS_NOT_ALIVE_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data reader liveliness changed not alive count change value.";

        internal const string READER_LIVELINESS_LAST_PUB_HANDLE_METRIC_NAME = "calvilia_distributed_dmb_reader_liveliness_last_publication_handle";
        internal const string READER_LIVELINESS_LAST_PUB_HANDLE_METRIC_DESCRIPTION = "The current data reader liveliness last publication handle value.";

        /// <summary>
        /// Requested deadline missed total and its change, then the last instance handle for that
        /// status.
        /// </summary>
        internal const string READER_REQUESTED_DEADLINE_MISSED_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_requested_deadline_missed_total_count";
        internal const string READER_REQUESTED_DEADLINE_MISSED_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data reader requested deadline missed total count value.";

        internal const string READER_REQUESTED_DEADLINE_MISSED_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_reader_requested_deadline_missed_total_count_change";
        internal const string READER_REQUESTED_DEADLINE_MISSED_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data reader requested deadline missed total count change value.";

        internal const string READER_REQUESTED_DEADLINE_MISSED_LAST_INSTANCE_HANDLE_METRIC_NAME = "calvilia_distributed_dmb_reader_requested_deadline_missed_last_instance_handle";
        internal const string READER_REQUESTED_DEADLINE_MISSED_LAST_INSTANCE_HANDLE_METRIC_DESCRIPTION = "The current data reader requested deadline missed last instance handle value.";

        /// <summary>
        /// Requested incompatible QoS total, its change, and the last policy ID. The strings are
        /// registered exactly as written, including the total-count name.
        /// </summary>
        internal const string READER_REQUESTED_INCOMPATIBLE_QOS_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_requested_incompatible_qps_total_count";
        internal const string READER_REQUESTED_INCOMPATIBLE_QOS_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data reader requested incompatible QoS total count value.";

        internal const string READER_REQUESTED_INCOMPATIBLE_QOS_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_reader_requested_incompatible_qos_total_count_change";
        internal const string READER_REQUESTED_INCOMPATIBLE_QOS_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data reader requested incompatible QoS total count change value.";

        internal const string READER_REQUESTED_INCOMPATIBLE_QOS_LAST_POLICY_ID_METRIC_NAME = "calvilia_distributed_dmb_reader_requested_incompatible_qos_last_policy_id";
        internal const string READER_REQUESTED_INCOMPATIBLE_QOS_LAST_POLICY_ID_METRIC_DESCRIPTION = "The current data reader requested incompatible QoS last policy ID value.";

        /// <summary>
        /// Sample lost total, its change, and the last reason.
        /// </summary>
        internal const string READER_SAMPLE_LOST_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_lost_total_count";
        internal const string READER_SAMPLE_LOST_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data reader sample lost total count value.";

        internal const string READER_SAMPLE_LOST_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_lost_total_count_change";
        internal const string READER_SAMPLE_LOST_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data reader sample lost total count change value.";

        internal const string READER_SAMPLE_LOST_LAST_REASON_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_lost_last_reason";
        internal const string READER_SAMPLE_LOST_LAST_REASON_METRIC_DESCRIPTION = "The current data reader sample lost last reason value.";

        /// <summary>
        /// Sample rejected total, its change, the last reason and the last instance handle.
        /// </summary>
        internal const string READER_SAMPLE_REJECTED_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_rejected_total_count";
        internal const string READER_SAMPLE_REJECTED_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data reader sample rejected total count value.";

        internal const string READER_SAMPLE_REJECTED_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_rejected_total_count_change";
        internal const string READER_SAMPLE_REJECTED_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data reader sample rejected total count change value.";

        internal const string READER_SAMPLE_REJECTED_LAST_REASON_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_rejected_last_reason";
        internal const string READER_SAMPLE_REJECTED_LAST_REASON_METRIC_DESCRIPTION = "The current data reader sample rejected last reason value.";

        internal const string READER_SAMPLE_REJECTED_LAST_INSTANCE_HANDLE_METRIC_NAME = "calvilia_distributed_dmb_reader_sample_rejected_last_instance_handle";
        internal const string READER_SAMPLE_REJECTED_LAST_INSTANCE_HANDLE_METRIC_DESCRIPTION = "The current data reader sample rejected last instance handle value.";

        /// <summary>
        /// Subscription matched: total and current counts, each with a _change partner, then the
        /// current count peak and the last publication handle.
        /// </summary>
        internal const string READER_SUBSCRIPTION_MATCHED_TOTAL_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_subscription_matched_total_count";
        internal const string READER_SUBSCRIPTION_MATCHED_TOTAL_COUNT_METRIC_DESCRIPTION = "The current data reader subscription matched total count value.";

        internal const string READER_SUBSCRIPTION_MATCHED_TOTAL_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_reader_subscription_matched_total_count_change";
        internal const string READER_SUBSCRIPTION_MATCHED_TOTAL_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data reader subscription matched total count change value.";

        internal const string READER_SUBSCRIPTION_MATCHED_CURRENT_COUNT_METRIC_NAME = "calvilia_distributed_dmb_reader_subscription_matched_current_count";
        internal const string READER_SUBSCRIPTION_MATCHED_CURRENT_COUNT_METRIC_DESCRIPTION = "The current data reader subscription matched current count value.";

        internal const string READER_SUBSCRIPTION_MATCHED_CURRENT_COUNT_CHANGE_METRIC_NAME = "calvilia_distributed_dmb_reader_subscription_matched_current_count_change";
        internal const string READER_SUBSCRIPTION_MATCHED_CURRENT_COUNT_CHANGE_METRIC_DESCRIPTION = "The current data reader subscription matched current count change value.";

        internal const string READER_SUBSCRIPTION_MATCHED_CURRENT_COUNT_PEAK_METRIC_NAME = "calvilia_distributed_dmb_reader_subscription_matched_current_count_peak";
        internal const string READER_SUBSCRIPTION_MATCHED_CURRENT_COUNT_PEAK_METRIC_DESCRIPTION = "The current data reader subscription matched current count peak value.";

        internal const string READER_SUBSCRIPTION_MATCHED_LAST_PUB_HANDLE_METRIC_NAME = "calvilia_distributed_dmb_reader_subscription_matched_last_publication_handle";
        internal const string READER_SUBSCRIPTION_MATCHED_LAST_PUB_HANDLE_METRIC_DESCRIPTION = "The current data reader subscription matched last publication handle value.";

        #endregion

        #endregion Private Constants

        #region Private Static Members

        /// <summary>
        /// Cache of gauge configurations, keyed by MetricKey. ConcurrentDictionary lets many
        /// threads look up and add at once without outside locking. A lookup succeeds only for a
        /// key the dictionary treats as equal to a stored one, and only GetGaugeMetric adds to it.
        /// </summary>
        private static readonly ConcurrentDictionary<MetricKey, GaugeConfiguration> _gaugeMetrics = new ConcurrentDictionary<MetricKey, GaugeConfiguration>();
        /// <summary>
        /// Separate cache for string-info configurations, filled only by GetStringInfoMetric.
        /// Because it is separate from the gauge cache, the same key can exist in both without
        /// conflict.
        /// </summary>
        private static readonly ConcurrentDictionary<MetricKey, StringInfoConfiguration> _stringInfoMetrics = new ConcurrentDictionary<MetricKey, StringInfoConfiguration>();

        #endregion Private Static Members

        #region Internal Static Methods
        /// <summary>
        /// Returns the gauge configuration for one metric name and one set of manager, entity and
        /// topic labels, creating and caching it on first request. The result depends only on the
        /// MetricKey fields: metricName, the manager handle, name and domain id, the entity handle
        /// and kind, and the topic name. metricDescription is given only to a newly created
        /// configuration, so a later call with a different description for an equal key still gets
        /// the first instance.
        /// </summary>
        internal static GaugeConfiguration GetGaugeMetric(string metricName, string metricDescription, LabelsInfo labelsInfo)
        {
            // LabelsInfo is read many times below, so a null argument is rejected first with
            // ArgumentNullException before any field is read.
            if (labelsInfo == null)
            {
                throw new ArgumentNullException(nameof(labelsInfo));
            }
            // The manager name becomes a label that is always present, so null, empty and
            // whitespace-only values such as "  " are rejected with ArgumentException before
            // anything is cached.
            if (string.IsNullOrWhiteSpace(labelsInfo.BusManagerName))
            {
                throw new ArgumentException($"{nameof(labelsInfo.BusManagerName)}cannot be null or white-spaces.");
            }
            // The manager handle is also a required label and key field, so it gets the same null,
            // empty and whitespace check as the name.
            if (string.IsNullOrWhiteSpace(labelsInfo.BusMonitoringHandle))
            {
                throw new ArgumentException($"{nameof(labelsInfo.BusMonitoringHandle)}cannot be null or white-spaces.");
            }
            // The domain id must be between 0 and 166 inclusive: 0 and 166 pass, while -1 and 167
            // throw ArgumentException. Because of this check, the invariant-culture label written
            // later never has a minus sign.
            if (labelsInfo.BusDomainId < 0 || labelsInfo.BusDomainId > 166)
            {
                throw new ArgumentException($"{nameof(labelsInfo.BusDomainId)}cannot be lesser than 0 or greater than 166.");
            }

            // Create a dictionary key for this Bus Manager and Entity with the metric name
            MetricKey metricKey = new MetricKey
            {
                MetricName = metricName,
                BusMonitoringHandle = labelsInfo.BusMonitoringHandle,
                BusManagerName = labelsInfo.BusManagerName,
                BusDomainId = labelsInfo.BusDomainId,
                EntityMonitoringHandle = labelsInfo.EntityMonitoringHandle,
                EntityKind = labelsInfo.EntityKind,
                TopicName = labelsInfo.TopicName
            };

            // Create the labels for Bus Manager and Entity.
            List<KeyValuePair<string, string>> labels = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(MANAGER_HANDLE_LABEL, labelsInfo.BusMonitoringHandle),
                new KeyValuePair<string, string>(MANAGER_NAME_LABEL, labelsInfo.BusManagerName),
                new KeyValuePair<string, string>(MANAGER_DOMAIN_ID_LABEL, labelsInfo.BusDomainId.ToString(CultureInfo.InvariantCulture))
            };
            // The entity handle label is added only when the handle is not blank. The key still
            // holds whatever value LabelsInfo had, even a blank one, because it was copied before
            // this check.
            if (!string.IsNullOrWhiteSpace(labelsInfo.EntityMonitoringHandle))
            {
                labels.Add(new KeyValuePair<string, string>(ENTITY_HANDLE_LABEL, labelsInfo.EntityMonitoringHandle));
            }
            // EntityKind is compared with zero and, when not zero, written as its integer value in
            // the invariant culture; for example a kind whose numeric value is 3 becomes the label
            // value "3". A zero kind adds no entity_kind label.
            if (labelsInfo.EntityKind != 0)
            {
                labels.Add(new KeyValuePair<string, string>(ENTITY_KIND_LABEL, ((int)labelsInfo.EntityKind).ToString(CultureInfo.InvariantCulture)));
            }
            // The topic_name label comes last and only for a non-blank topic name. The label order
            // is therefore fixed: manager labels, then the entity handle, entity kind and topic
            // name that are present.
            if (!string.IsNullOrWhiteSpace(labelsInfo.TopicName))
            {
                labels.Add(new KeyValuePair<string, string>(TOPIC_NAME_LABEL, labelsInfo.TopicName));
            }

            // AddOrUpdate works here as get-or-add: the update delegate returns the stored
            // instance unchanged, so an existing configuration is never replaced. Under contention
            // the add delegate may run on more than one thread, but only one result is stored and
            // each caller gets that stored instance back. Any extra configuration built by a
            // thread that lost the race is dropped.
            return _gaugeMetrics.AddOrUpdate(metricKey,
                                // If the key is new, create the GaugeConfiguration with upcated value
                                key =>
                                {
                                    // The delegate captures the labels list built by this call, so
                                    // the cached configuration keeps the labels from whichever
                                    // call first added the key. When the key already exists, the
                                    // list built by a later call is not used.
                                    GaugeConfiguration gaugeConfiguration = new GaugeConfiguration(metricName,
                                                                                                   metricDescription,
                                                                                                   labels,
                                                                                                   true);
                                    return gaugeConfiguration;
                                },
                                // If the key exists, then return this instance of GaugeConfiguration
                                (key, gaugeConfiguration) =>gaugeConfiguration);
        }

        /// <summary>
        /// Works like GetGaugeMetric step by step: it checks the same LabelsInfo fields with the
        /// same messages and builds the same key and labels, but reads and fills the string-info
        /// cache. Any change to the checks or labels in one method has to be made in the other as
        /// well, or the two kinds of metric will differ for the same input.
        /// </summary>
        internal static StringInfoConfiguration GetStringInfoMetric(string metricName, string metricDescription, LabelsInfo labelsInfo)
        {
            // Same null check as the gauge path, made before any field of LabelsInfo is read.
            if (labelsInfo == null)
            {
                throw new ArgumentNullException(nameof(labelsInfo));
            }
            // Manager name and handle must not be blank, since both are always-present labels and
            // key fields, as in the gauge path.
            if (string.IsNullOrWhiteSpace(labelsInfo.BusManagerName))
            {
                throw new ArgumentException($"{nameof(labelsInfo.BusManagerName)}cannot be null or white-spaces.");
            }
            if (string.IsNullOrWhiteSpace(labelsInfo.BusMonitoringHandle))
            {
                throw new ArgumentException($"{nameof(labelsInfo.BusMonitoringHandle)}cannot be null or white-spaces.");
            }
            // The domain id range is the same inclusive 0 to 166 as in GetGaugeMetric, so a value
            // accepted by one method is accepted by the other.
            if (labelsInfo.BusDomainId < 0 || labelsInfo.BusDomainId > 166)
            {
                throw new ArgumentException($"{nameof(labelsInfo.BusDomainId)}cannot be lesser than 0 or greater than 166.");
            }

            // Create a dictionary key for this Bus Manager and Entity with the metric name
            MetricKey metricKey = new MetricKey
            {
                MetricName = metricName,
                BusMonitoringHandle = labelsInfo.BusMonitoringHandle,
                BusManagerName = labelsInfo.BusManagerName,
                BusDomainId = labelsInfo.BusDomainId,
                EntityMonitoringHandle = labelsInfo.EntityMonitoringHandle,
                EntityKind = labelsInfo.EntityKind,
                TopicName = labelsInfo.TopicName
            };

            // Create the labels for Bus Manager and Entity.
            List<KeyValuePair<string, string>> labels = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(MANAGER_HANDLE_LABEL, labelsInfo.BusMonitoringHandle),
                new KeyValuePair<string, string>(MANAGER_NAME_LABEL, labelsInfo.BusManagerName),
                new KeyValuePair<string, string>(MANAGER_DOMAIN_ID_LABEL, labelsInfo.BusDomainId.ToString(CultureInfo.InvariantCulture))
            };
            // The optional entity handle, entity kind and topic labels follow the same rules and
            // order as in the gauge path, so a string-info metric and a gauge for the same
            // LabelsInfo carry identical label sets.
            if (!string.IsNullOrWhiteSpace(labelsInfo.EntityMonitoringHandle))
            {
                labels.Add(new KeyValuePair<string, string>(ENTITY_HANDLE_LABEL, labelsInfo.EntityMonitoringHandle));
            }
            if (labelsInfo.EntityKind != 0)
            {
                labels.Add(new KeyValuePair<string, string>(ENTITY_KIND_LABEL, ((int)labelsInfo.EntityKind).ToString(CultureInfo.InvariantCulture)));
            }
            if (!string.IsNullOrWhiteSpace(labelsInfo.TopicName))
            {
                labels.Add(new KeyValuePair<string, string>(TOPIC_NAME_LABEL, labelsInfo.TopicName));
            }

            // Get-or-add on the string-info cache: the update delegate returns the stored instance
            // untouched, so the first configuration stored for a key keeps its state across later
            // requests.
            return _stringInfoMetrics.AddOrUpdate(metricKey,
                                // If the key is new, create the StringInfoConfiguration with upcated value
                                key =>
                                {
                                    // A new string-info configuration receives the captured
                                    // labels, true and string.Empty as its last three arguments.
                                    // An existing entry is returned without being rebuilt, so
                                    // these arguments take effect only on first creation.
                                    StringInfoConfiguration stringInfoConfiguration = new StringInfoConfiguration(metricName,
                                                                                                                  metricDescription,
                                                                                                                  labels,
                                                                                                                  true,
                                                                                                                  string.Empty);
                                    return stringInfoConfiguration;
                                },
                                // If the key exists, then return this instance of StringInfoConfiguration
                                (key, stringInfoConfiguration) => stringInfoConfiguration);
        }

        #endregion
    }
}
