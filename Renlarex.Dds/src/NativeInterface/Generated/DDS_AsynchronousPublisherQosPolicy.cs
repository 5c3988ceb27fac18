using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_AsynchronousPublisherQosPolicy
{
    internal DDS_Boolean disable_asynchronous_write;
    internal DDS_ThreadSettings_t thread;
    internal DDS_Boolean disable_asynchronous_batch;
    internal DDS_ThreadSettings_t asynchronous_batch_thread;
    internal DDS_ThreadBlockingKind asynchronous_batch_blocking_kind;
    internal DDS_Boolean disable_topic_query_publication;
    internal DDS_ThreadSettings_t topic_query_publication_thread;

    [DllImport("nddsc", EntryPoint = "DDS_AsynchronousPublisherQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out DDS_AsynchronousPublisherQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_AsynchronousPublisherQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref DDS_AsynchronousPublisherQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_AsynchronousPublisherQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr copy(
        ref DDS_AsynchronousPublisherQosPolicy self,
        in DDS_AsynchronousPublisherQosPolicy from);

} // DDS_AsynchronousPublisherQosPolicy

}

#pragma warning restore 1591
