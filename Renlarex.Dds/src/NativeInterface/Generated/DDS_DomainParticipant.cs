using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Renlarex.Dds.NativeInterface.Helpers;
namespace Renlarex.Dds.NativeInterface.Generated
{
  [GeneratedCode("connextdds", "7.3.0.8")]
  internal class DDS_DomainParticipant: SafeHandle
  {
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_topic_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_default_topic_qos(DDS_DomainParticipant self, ref DDS_TopicQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_topic_qos_w_topic_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_default_topic_qos_w_topic_name(DDS_DomainParticipant self, ref DDS_TopicQos qos, IntPtr topic_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_topic_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_topic_qos(DDS_DomainParticipant self, in DDS_TopicQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_topic_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_topic_qos_with_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_publisher_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_default_publisher_qos(DDS_DomainParticipant self, ref DDS_PublisherQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_publisher_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_publisher_qos(DDS_DomainParticipant self, in DDS_PublisherQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_publisher_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_publisher_qos_with_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_datawriter_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_default_datawriter_qos(DDS_DomainParticipant self, ref DDS_DataWriterQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_datawriter_qos_w_topic_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_default_datawriter_qos_w_topic_name(DDS_DomainParticipant self, ref DDS_DataWriterQos qos, IntPtr topic_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_datawriter_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_datawriter_qos(DDS_DomainParticipant self, in DDS_DataWriterQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_datawriter_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_datawriter_qos_with_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_subscriber_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_default_subscriber_qos(DDS_DomainParticipant self, ref DDS_SubscriberQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_subscriber_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_subscriber_qos(DDS_DomainParticipant self, in DDS_SubscriberQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_subscriber_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_subscriber_qos_with_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_datareader_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_default_datareader_qos(DDS_DomainParticipant self, ref DDS_DataReaderQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_datareader_qos_w_topic_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_default_datareader_qos_w_topic_name(DDS_DomainParticipant self, ref DDS_DataReaderQos qos, IntPtr topic_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_datareader_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_datareader_qos(DDS_DomainParticipant self, in DDS_DataReaderQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_datareader_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_datareader_qos_with_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_library", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_default_library(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_default_profile(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_default_profile_library", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_default_profile_library(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_library", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_library(DDS_DomainParticipant self, IntPtr library_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_default_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_default_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_publisher", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_publisher(DDS_DomainParticipant self, in DDS_PublisherQos qos, in DDS_PublisherListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_publisher_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_publisher_with_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name, in DDS_PublisherListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_publishers_from_config", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t create_publishers_from_config(DDS_DomainParticipant self, ref DDS_PublisherSeq publishers, IntPtr configuration_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_publisher", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_publisher(DDS_DomainParticipant self, IntPtr p);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_subscriber", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_subscriber(DDS_DomainParticipant self, in DDS_SubscriberQos qos, in DDS_SubscriberListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_subscriber_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_subscriber_with_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name, in DDS_SubscriberListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_subscribers_from_config", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t create_subscribers_from_config(DDS_DomainParticipant self, ref DDS_SubscriberSeq subscribers, IntPtr configuration_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_subscriber", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_subscriber(DDS_DomainParticipant self, IntPtr s);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_datawriter", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_datawriter(DDS_DomainParticipant self, DDS_Topic topic, in DDS_DataWriterQos qos, in DDS_DataWriterListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_datawriter_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_datawriter_with_profile(DDS_DomainParticipant self, DDS_Topic topic, IntPtr library_name, IntPtr profile_name, in DDS_DataWriterListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_datawriters_from_config", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t create_datawriters_from_config(DDS_DomainParticipant self, ref DDS_DataWriterSeq writers, IntPtr configuration_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_datawriter", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_datawriter(DDS_DomainParticipant self, IntPtr a_datawriter);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_datareader", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_datareader(DDS_DomainParticipant self, DDS_TopicDescription topic, in DDS_DataReaderQos qos, in DDS_DataReaderListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_datareader_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_datareader_with_profile(DDS_DomainParticipant self, DDS_TopicDescription topic, IntPtr library_name, IntPtr profile_name, in DDS_DataReaderListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_datareaders_from_config", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t create_datareaders_from_config(DDS_DomainParticipant self, ref DDS_DataReaderSeq readers, IntPtr configuration_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_datareader", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_datareader(DDS_DomainParticipant self, IntPtr a_datareader);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_topic", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_topic(DDS_DomainParticipant self, IntPtr topic_name, IntPtr type_name, in DDS_TopicQos qos, in DDS_TopicListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_topic_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_topic_with_profile(DDS_DomainParticipant self, IntPtr topic_name, IntPtr type_name, IntPtr library_name, IntPtr profile_name, in DDS_TopicListener listener, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_topic_from_config", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_topic_from_config(DDS_DomainParticipant self, IntPtr configuration_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_topic", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_topic(DDS_DomainParticipant self, IntPtr topic);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_contentfilteredtopic", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_contentfilteredtopic(DDS_DomainParticipant self, IntPtr name, DDS_Topic related_topic, IntPtr filter_expression, in DDS_StringSeq expression_parameters);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_create_contentfilteredtopic_with_filter", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr create_contentfilteredtopic_with_filter(DDS_DomainParticipant self, IntPtr name, DDS_Topic related_topic, IntPtr filter_expression, in DDS_StringSeq expression_parameters, IntPtr filter_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_contentfilteredtopic", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_contentfilteredtopic(DDS_DomainParticipant self, IntPtr a_contentfilteredtopic);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_register_contentfilter", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t register_contentfilter(DDS_DomainParticipant self, IntPtr filter_name, in DDS_ContentFilter contentfilter);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_lookup_contentfilter", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr lookup_contentfilter(DDS_DomainParticipant self, IntPtr filter_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_registered_contentfilters", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_registered_contentfilters(DDS_DomainParticipant self, ref DDS_StringSeq filter_names);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_unregister_contentfilter", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t unregister_contentfilter(DDS_DomainParticipant self, IntPtr filter_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_register_type", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t register_type(DDS_DomainParticipant self, IntPtr type_name, in PRESTypePlugin type_plugin, IntPtr registration_data);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_unregister_type", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t unregister_type(DDS_DomainParticipant self, IntPtr type_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_typecode", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_typecode(DDS_DomainParticipant self, IntPtr type_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_topics", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_topics(DDS_DomainParticipant self, ref DDS_TopicSeq topics);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_contentfilteredtopics", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_contentfilteredtopics(DDS_DomainParticipant self, ref DDS_ContentFilteredTopicSeq content_filtered_topics);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_find_topic", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr find_topic(DDS_DomainParticipant self, IntPtr topic_name, in DDS_Duration_t timeout);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_find_topic_w_type_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr find_topic_w_type_name(DDS_DomainParticipant self, IntPtr topic_name, IntPtr type_name, in DDS_Duration_t timeout);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_lookup_topicdescription", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr lookup_topicdescription(DDS_DomainParticipant self, IntPtr topic_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_lookup_entity", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr lookup_entity(DDS_DomainParticipant self, IntPtr key);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_participant_protocol_status", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_participant_protocol_status(DDS_DomainParticipant self, ref DDS_DomainParticipantProtocolStatus status);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_participant_protocol_status_ex", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_participant_protocol_status_ex(DDS_DomainParticipant self, ref DDS_DomainParticipantProtocolStatus status, DDS_Boolean clear_change);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_builtin_subscriber", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_builtin_subscriber(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_builtin_publisher", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_builtin_publisher(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_implicit_publisher", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_implicit_publisher(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_implicit_subscriber", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_implicit_subscriber(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_ignore_participant", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t ignore_participant(DDS_DomainParticipant self, in DDS_InstanceHandle_t handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_ignore_topic", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t ignore_topic(DDS_DomainParticipant self, in DDS_InstanceHandle_t handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_ignore_publication", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t ignore_publication(DDS_DomainParticipant self, in DDS_InstanceHandle_t handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_ignore_subscription", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t ignore_subscription(DDS_DomainParticipant self, in DDS_InstanceHandle_t handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_banish_ignored_participants", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t banish_ignored_participants(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_domain_id", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int get_domain_id(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_contained_entities", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_contained_entities(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_assert_liveliness", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t assert_liveliness(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_publishers", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_publishers(DDS_DomainParticipant self, ref DDS_PublisherSeq publishers);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_subscribers", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_subscribers(DDS_DomainParticipant self, ref DDS_SubscriberSeq subscribers);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_current_time", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_current_time(DDS_DomainParticipant self, ref DDS_Time_t current_time);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_contains_entity", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_Boolean contains_entity(DDS_DomainParticipant self, in DDS_InstanceHandle_t a_handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_builtin_topic_key", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_builtin_topic_key(DDS_DomainParticipant self, IntPtr key);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_register_durable_subscription", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t register_durable_subscription(DDS_DomainParticipant self, in DDS_EndpointGroup_t group, IntPtr topic_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_durable_subscription", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_durable_subscription(DDS_DomainParticipant self, in DDS_EndpointGroup_t group);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_resume_endpoint_discovery", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t resume_endpoint_discovery(DDS_DomainParticipant self, in DDS_InstanceHandle_t remote_participant_handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_dns_tracker_polling_period", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_dns_tracker_polling_period(DDS_DomainParticipant self, in DDS_Duration_t polling_period);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_dns_tracker_polling_period", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_dns_tracker_polling_period(DDS_DomainParticipant self, ref DDS_Duration_t polling_period);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_discovered_participants", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_discovered_participants(DDS_DomainParticipant self, ref DDS_InstanceHandleSeq participant_handles);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_discovered_participants_from_subject_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_discovered_participants_from_subject_name(DDS_DomainParticipant self, ref DDS_InstanceHandleSeq participant_handles, IntPtr subject_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_discovered_participant_data", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_discovered_participant_data(DDS_DomainParticipant self, ref DDS_ParticipantBuiltinTopicData participant_data, in DDS_InstanceHandle_t participant_handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_discovered_participant_subject_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_discovered_participant_subject_name(
      DDS_DomainParticipant self, IntPtr subject_name, IntPtr subject_name_size,
      in DDS_InstanceHandle_t participant_handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_discovered_topics", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_discovered_topics(DDS_DomainParticipant self, ref DDS_InstanceHandleSeq topic_handles);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_discovered_topic_data", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_discovered_topic_data(DDS_DomainParticipant self, ref DDS_TopicBuiltinTopicData topic_data, in DDS_InstanceHandle_t topic_handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_take_discovery_snapshot", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t take_discovery_snapshot(DDS_DomainParticipant self, IntPtr file_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_publications", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_publications(DDS_DomainParticipant self, ref DDS_InstanceHandleSeq publication_handles, DDS_Boolean include_contained_entities);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_publication_data", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_publication_data(DDS_DomainParticipant self, ref DDS_PublicationBuiltinTopicData publication_data, in DDS_InstanceHandle_t publication_handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_subscriptions", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_subscriptions(DDS_DomainParticipant self, ref DDS_InstanceHandleSeq subscription_handles, DDS_Boolean include_contained_entities);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_subscription_data", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_subscription_data(DDS_DomainParticipant self, ref DDS_SubscriptionBuiltinTopicData subscription_data, in DDS_InstanceHandle_t subscription_handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_add_peer", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t add_peer(DDS_DomainParticipant self, IntPtr peer_desc_string);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_remove_peer", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t remove_peer(DDS_DomainParticipant self, IntPtr peer_desc_string);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_qos(DDS_DomainParticipant self, in DDS_DomainParticipantQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_qos_with_profile(DDS_DomainParticipant self, IntPtr library_name, IntPtr profile_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_qos", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_qos(DDS_DomainParticipant self, ref DDS_DomainParticipantQos qos);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_property", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_property(DDS_DomainParticipant self, IntPtr property_name, IntPtr value, DDS_Boolean propagate);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_listener", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_listener(DDS_DomainParticipant self, in DDS_DomainParticipantListener l, uint mask);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_listenerX", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_listenerX(DDS_DomainParticipant self, ref DDS_DomainParticipantListener listener);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_lookup_publisher_by_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr lookup_publisher_by_name(DDS_DomainParticipant self, IntPtr publisher_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_lookup_subscriber_by_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr lookup_subscriber_by_name(DDS_DomainParticipant self, IntPtr subscriber_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_lookup_datawriter_by_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr lookup_datawriter_by_name(DDS_DomainParticipant self, IntPtr datawriter_full_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_lookup_datareader_by_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr lookup_datareader_by_name(DDS_DomainParticipant self, IntPtr datareader_full_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_is_type_registered", CallingConvention = CallingConvention.Cdecl)]
    internal static extern RENLAREXBool is_type_registered(DDS_DomainParticipant self, IntPtr type_name);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_set_listenerI", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t set_listenerI(DDS_DomainParticipant self, in DDS_DomainParticipantListener l, uint mask, RENLAREXBool logWarnEnable);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_delete_non_user_entities", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t delete_non_user_entities(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_print_table", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_Boolean print_table(DDS_DomainParticipant self, IntPtr tableName);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_thread_participant_id", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr get_thread_participant_id(DDS_DomainParticipant self);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_banish_participant", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t banish_participant(DDS_DomainParticipant self, in DDS_InstanceHandle_t handle);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_is_transport_enabled", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_Boolean is_transport_enabled(DDS_DomainParticipant self, int classId);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_get_partially_discovered_participants", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t get_partially_discovered_participants(DDS_DomainParticipant self, ref DDS_InstanceHandleSeq participant_handles);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_getBuiltinDiscReaderListener", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t getBuiltinDiscReaderListener(DDS_DomainParticipant self, ref PRESParticipantChannelReaderListener outListener, uint readerObjectId);
    [DllImport("nddsc", EntryPoint = "DDS_DomainParticipant_setBuiltinDiscReaderListener", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t setBuiltinDiscReaderListener(DDS_DomainParticipant self, uint readerObjectId, in PRESParticipantChannelReaderListener listener);
    public DDS_DomainParticipant(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc) : base(nativePtr, true)
    {
		this.deleteFunc = deleteFunc;
    }
    internal IntPtr Ptr => handle;
    public override bool IsInvalid => handle == IntPtr.Zero;
    protected override bool ReleaseHandle()
    {
      bool result = deleteFunc.Invoke(handle);
      handle = IntPtr.Zero;
      return result;
    }
    private readonly Func<IntPtr, bool> deleteFunc;
  }
}
