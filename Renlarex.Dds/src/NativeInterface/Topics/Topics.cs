/*
 * Declares two native calls on raw entity pointers: one gets the user data pointer of a
 * content-filtered topic, the other narrows a topic description pointer to a topic pointer.
 */
namespace Renlarex.Dds.NativeInterface.Topics
{
    using System;
    using System.Runtime.InteropServices;
    using global::Renlarex.Dds.NativeInterface.Generated;
    using global::Renlarex.Dds.NativeInterface.Helpers;

    internal static class DDS_ContentFilteredTopicExt
    {
        [DllImport("nddsc", EntryPoint = "DDS_ContentFilteredTopic_get_user_dataI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_user_dataI(IntPtr nativeEntity);
    }

    internal static class DDS_TopicExt
    {
        [DllImport("nddsc", EntryPoint = "DDS_Topic_narrow", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr narrow(IntPtr nativeTopicDescription);
    }
}
