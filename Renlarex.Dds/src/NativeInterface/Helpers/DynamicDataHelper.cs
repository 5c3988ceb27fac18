// Missing piece of the vendored DDS library: the check of return codes of dynamic-data calls,
// and the string conversion written on native pointers.
namespace Renlarex.Dds.NativeInterface.Helpers
{
    using System;
    using Renlarex.Dds.NativeInterface.Generated;

    internal static class DynamicDataHelper
    {
        /// <summary>
        /// A missing member is reported as a bad argument naming the member; any other failure
        /// as the exception of its return code.
        /// </summary>
        internal static void CheckDynamicDataResult(DDS_ReturnCode_t code)
        {
            if (code == DDS_ReturnCode_t.DDS_RETCODE_NO_DATA)
            {
                throw new ArgumentException("The member does not exist or has no value");
            }
            ReturnCode.CheckResult(code);
        }
    }

    internal static class StringHelperExtensions
    {
        /// <summary>The string a native char pointer points to; null for a zero pointer.</summary>
        internal static string FromNative(this IntPtr str) => StringHelper.FromNative(str);

        internal static Version FromNative(this DDS_ProtocolVersion_t version) => VersionHelper.FromNative(version);

        internal static Version FromNative(this DDS_ProductVersion_t version) => VersionHelper.FromNative(version);
    }

    internal static partial class StringHelper
    {
        /// <summary>Reads a zero-terminated UTF-8 string; null for a zero pointer.</summary>
        internal static string FromNativeUtf8(IntPtr str)
        {
            return str == IntPtr.Zero ? null : System.Runtime.InteropServices.Marshal.PtrToStringUTF8(str);
        }
    }
}
