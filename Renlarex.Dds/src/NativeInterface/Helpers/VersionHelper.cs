/*
 * Converts native version structs, given either by value or by pointer, into System.Version. The
 * pointer overloads copy the struct out with Marshal.PtrToStructure and then delegate to the
 * matching FromNative overload.
 */
using Renlarex.Dds.NativeInterface.Generated;
using System;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal static class VersionHelper
    {
        public static Version FromNative(NDDS_Config_LibraryVersion_t nativeVersion)
        {
            // The library version's release field, cast to int, becomes the fourth component,
            // Revision.
            return new Version(nativeVersion.major, nativeVersion.minor, nativeVersion.build, (int)nativeVersion.release);
        }

        public static Version FromNative(DDS_ProductVersion_t nativeVersion)
        {
            return new Version((int)nativeVersion.major, (int)nativeVersion.minor, (int)nativeVersion.release, (int)nativeVersion.revision);
        }

        public static Version FromNative(DDS_ProtocolVersion_t nativeVersion)
        {
            // Only major and minor exist here, so the resulting Version reports Build and Revision
            // as -1.
            return new Version((int)nativeVersion.major, (int)nativeVersion.minor);
        }

        public static Version FromNativeLibraryVersion(IntPtr nativeVersionPtr)
        {
            return FromNative(Marshal.PtrToStructure<NDDS_Config_LibraryVersion_t>(nativeVersionPtr));
        }

        public static Version FromNativeProductVersion(IntPtr nativeVersionPtr)
        {
            return FromNative(Marshal.PtrToStructure<DDS_ProductVersion_t>(nativeVersionPtr));
        }

        public static Version FromProtocolVersion(IntPtr nativeVersionPtr)
        {
            return FromNative(Marshal.PtrToStructure<DDS_ProtocolVersion_t>(nativeVersionPtr));
        }
    }
}
