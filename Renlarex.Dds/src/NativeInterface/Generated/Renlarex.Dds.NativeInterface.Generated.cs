using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Utils;

// =======================================================================
//
//  WARNING: this file has been generated automatically. Do not edit.
//
// =======================================================================
#pragma warning disable SA1649, SA1402, SA1300

namespace Renlarex.Dds.NativeInterface.Generated
{
    /// <summary>
    /// The participant factory (an Entity) creates Connext DDS objects, such as
    /// DDS_DomainParticipant, and creates QoS profiles and types.<p> The
    /// DDS_DomainParticipantFactory is a singleton object provided by Connext DDS
    /// that can be accessed via the get_instance operation.<p> Many aspects of the
    /// participant factory's behavior are configurable. One configurable behavior is
    /// whether or not the DDS_DomainParticipantFactory enables the entities that it
    /// creates. If the factory is not configured to enable its created entities, then
    /// those entities will start disabled.<p> For this configuration, see
    /// DDS_DomainParticipantFactoryQos::entity_factory.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_DomainParticipantFactory : SafeHandle
    {
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_instance", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_instance();

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_finalize_instance", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t finalize_instance();

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_set_entity_listener", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t set_entity_listener(
            DDS_DomainParticipantFactory self,
            in DDS_DomainParticipantFactoryEntityListener listener);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_entity_listener", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_entity_listener(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_registry", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_registry(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_set_default_participant_qos", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t set_default_participant_qos(
            DDS_DomainParticipantFactory self,
            in DDS_DomainParticipantQos qos);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_set_default_participant_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t set_default_participant_qos_with_profile(
            DDS_DomainParticipantFactory self,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_default_participant_qos", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_default_participant_qos(
            DDS_DomainParticipantFactory self,
            ref DDS_DomainParticipantQos qos);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_create_participant", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr create_participant(
            DDS_DomainParticipantFactory self,
            int domainId,
            in DDS_DomainParticipantQos qos,
            in DDS_DomainParticipantListener listener,
            uint mask);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_create_participant_with_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr create_participant_with_profile(
            DDS_DomainParticipantFactory self,
            int domainId,
            IntPtr library_name,
            IntPtr profile_name,
            in DDS_DomainParticipantListener listener,
            uint mask);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_delete_participant", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t delete_participant(
            DDS_DomainParticipantFactory self,
            IntPtr a_participant);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_lookup_participant", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr lookup_participant(
            DDS_DomainParticipantFactory self,
            int domainId);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_lookup_participant_by_builtin_topic_key", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr lookup_participant_by_builtin_topic_key(
            DDS_DomainParticipantFactory self,
            IntPtr key);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_lookup_entity", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr lookup_entity(
            DDS_DomainParticipantFactory self,
            IntPtr key);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_qos", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_qos(
            DDS_DomainParticipantFactory self,
            ref DDS_DomainParticipantFactoryQos qos);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_set_qos", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t set_qos(
            DDS_DomainParticipantFactory self,
            in DDS_DomainParticipantFactoryQos qos);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_load_profiles", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t load_profiles(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_reload_profiles", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t reload_profiles(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_unload_profiles", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t unload_profiles(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_set_default_library", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t set_default_library(
            DDS_DomainParticipantFactory self,
            IntPtr library_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_set_default_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t set_default_profile(
            DDS_DomainParticipantFactory self,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_default_library", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_default_library(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_default_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_default_profile(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_default_profile_library", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_default_profile_library(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_participant_factory_qos_from_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_participant_factory_qos_from_profile(
            DDS_DomainParticipantFactory self,
            ref DDS_DomainParticipantFactoryQos qos,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_participant_qos_from_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_participant_qos_from_profile(
            DDS_DomainParticipantFactory self,
            ref DDS_DomainParticipantQos qos,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_publisher_qos_from_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_publisher_qos_from_profile(
            DDS_DomainParticipantFactory self,
            ref DDS_PublisherQos qos,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_subscriber_qos_from_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_subscriber_qos_from_profile(
            DDS_DomainParticipantFactory self,
            ref DDS_SubscriberQos qos,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_datareader_qos_from_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_datareader_qos_from_profile(
            DDS_DomainParticipantFactory self,
            ref DDS_DataReaderQos qos,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_datareader_qos_from_profile_w_topic_name", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_datareader_qos_from_profile_w_topic_name(
            DDS_DomainParticipantFactory self,
            ref DDS_DataReaderQos qos,
            IntPtr library_name,
            IntPtr profile_name,
            IntPtr topic_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_datawriter_qos_from_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_datawriter_qos_from_profile(
            DDS_DomainParticipantFactory self,
            ref DDS_DataWriterQos qos,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_datawriter_qos_from_profile_w_topic_name", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_datawriter_qos_from_profile_w_topic_name(
            DDS_DomainParticipantFactory self,
            ref DDS_DataWriterQos qos,
            IntPtr library_name,
            IntPtr profile_name,
            IntPtr topic_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_topic_qos_from_profile", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_topic_qos_from_profile(
            DDS_DomainParticipantFactory self,
            ref DDS_TopicQos qos,
            IntPtr library_name,
            IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_topic_qos_from_profile_w_topic_name", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_topic_qos_from_profile_w_topic_name(
            DDS_DomainParticipantFactory self,
            ref DDS_TopicQos qos,
            IntPtr library_name,
            IntPtr profile_name,
            IntPtr topic_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_qos_profile_libraries", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_qos_profile_libraries(
            DDS_DomainParticipantFactory self,
            ref DDS_StringSeq library_names);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_qos_profiles", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_qos_profiles(
            DDS_DomainParticipantFactory self,
            ref DDS_StringSeq profile_names,
            IntPtr library_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_unregister_thread", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t unregister_thread(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_type_libraries", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_type_libraries(
            DDS_DomainParticipantFactory self,
            ref DDS_StringSeq library_names);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_typecode_from_type_library", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_typecode_from_type_library(
            DDS_DomainParticipantFactory self,
            IntPtr library_name,
            IntPtr type_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_typecode_from_config", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_typecode_from_config(
            DDS_DomainParticipantFactory self,
            IntPtr type_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_load_xml_element", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t load_xml_element(
            DDS_DomainParticipantFactory self,
            IntPtr xml_element_full_name,
            IntPtr xml_parent_full_name,
            IntPtr xml_element_str);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_unload_xml_element", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t unload_xml_element(
            DDS_DomainParticipantFactory self,
            IntPtr xml_element_full_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_create_participant_from_config", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr create_participant_from_config(
            DDS_DomainParticipantFactory self,
            IntPtr configuration_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_create_participant_from_config_w_params", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr create_participant_from_config_w_params(
            DDS_DomainParticipantFactory self,
            IntPtr configuration_name,
            in DDS_DomainParticipantConfigParams_t @params);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_lookup_participant_by_name", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr lookup_participant_by_name(
            DDS_DomainParticipantFactory self,
            IntPtr participant_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_register_type_support", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t register_type_support(
            DDS_DomainParticipantFactory self,
            IntPtr _type_fcn,
            IntPtr type_name);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_participants", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_participants(
            DDS_DomainParticipantFactory self,
            ref DDS_DomainParticipantSeq participants);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_participant_count", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t get_participant_count(
            DDS_DomainParticipantFactory self,
            IntPtr participant_count);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_set_thread_factory", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t set_thread_factory(
            DDS_DomainParticipantFactory self,
            in DDS_ThreadFactory thread_factory);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_thread_factory", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ThreadFactory get_thread_factory(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_set_factory_plugin_support_w_paramsI", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t set_factory_plugin_support_w_paramsI(
            DDS_DomainParticipantFactory self,
            ref DDS_FactoryPluginSupport factoryPluginSupport,
            DDS_Boolean supportsAutomaticUserTypeRegistration,
            DDS_Boolean useDefaultDynamicDataProxyTypeSupport);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_create_participant_disabled", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr create_participant_disabled(
            DDS_DomainParticipantFactory self,
            int domain_id,
            in DDS_DomainParticipantQos qos,
            in DDS_DomainParticipantListener listener,
            uint mask);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_get_qos_providerI", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr get_qos_providerI(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_create_participant_from_config_w_paramsI", CallingConvention = CallingConvention.Cdecl)]
        static internal extern IntPtr create_participant_from_config_w_paramsI(
            DDS_DomainParticipantFactory self,
            DDS_QosProvider qos_provider,
            IntPtr configuration_name,
            in DDS_DomainParticipantConfigParams_t @params);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_lockI", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t lockI(
            DDS_DomainParticipantFactory self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactory_unlockI", CallingConvention = CallingConvention.Cdecl)]
        static internal extern DDS_ReturnCode_t unlockI(
            DDS_DomainParticipantFactory self);

        private readonly Func<IntPtr, bool> deleteFunc;

        public DDS_DomainParticipantFactory(
            IntPtr nativePtr,
            Func<IntPtr, bool> deleteFunc)
            : base(nativePtr, true)
        {
            this.deleteFunc = deleteFunc;
        }

        internal IntPtr Ptr => this.handle;

        public override bool IsInvalid => this.handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            bool result = this.deleteFunc(this.handle);
            this.handle = IntPtr.Zero;
            return result;
        }
    }
} // Renlarex.Dds.NativeInterface.Generated
#pragma warning restore SA1649, SA1402, SA1300
