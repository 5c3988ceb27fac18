using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_SubscriberQos
    {
        internal DDS_PresentationQosPolicy presentation;
        internal DDS_PartitionQosPolicy partition;
        internal DDS_GroupDataQosPolicy group_data;
        internal DDS_EntityFactoryQosPolicy entity_factory;
        internal DDS_ExclusiveAreaQosPolicy exclusive_area;
        internal DDS_SubscriberProtocolQosPolicy protocol;
        internal DDS_EntityNameQosPolicy subscriber_name;

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberQos_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_SubscriberQos self, in DDS_SubscriberQos other);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberQos_print", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t print(in DDS_SubscriberQos self);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberQos_to_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string(in DDS_SubscriberQos self, IntPtr @string, IntPtr string_size);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberQos_to_string_w_params", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(in DDS_SubscriberQos self, IntPtr @string, IntPtr string_size, in DDS_SubscriberQos @base, in DDS_QosPrintFormat format);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberQos_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_SubscriberQos self);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberQos_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_SubscriberQos self);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberQos_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_SubscriberQos self, in DDS_SubscriberQos source);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberQos_get_print_all_sentinelI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_print_all_sentinelI();
    }
}
