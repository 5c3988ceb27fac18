// Missing piece of the vendored DDS library: the versions of the library, as the service
// environment reports them.
using System;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core
{
    /// <summary>Version of this managed library and of the native core it runs on.</summary>
    public sealed class ProductVersion
    {
        /// <summary>Version of this managed assembly.</summary>
        public Version DotnetApiVersion => typeof(ProductVersion).Assembly.GetName().Version;

        /// <summary>Version of the native core library; calling it loads the native library.</summary>
        public Version NativeCoreVersion => VersionHelper.FromNativeProductVersion(GetNativeProductVersion());

        [System.Runtime.InteropServices.DllImport("nddsc", EntryPoint = "NDDS_Config_Version_get_product_version", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr GetNativeProductVersion();

        public override string ToString() => $"{DotnetApiVersion}";
    }
}
