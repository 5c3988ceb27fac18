using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Base class for <see cref="TypeAccessInfo{T}" /> and <see cref="ArrayAccessInfo" />
    /// </summary>
    internal abstract class TypeAccessInfoBase : IDisposable
    {
        public const string ParentFieldName = "parent";
        /// <summary>
        /// Tag stored as the sample's language binding, and native serialization reads it from
        /// there.
        /// </summary>
        private const char renlarexXCdrTypeBindingC = '\u0001';
        private protected TypeAccessInfoBase(long candidateTypeSize)
        {
            SampleAccessInfo.Value.languageBinding = renlarexXCdrTypeBindingC;
            // Sizes above uint.MaxValue are clamped to fit the native 32-bit field, so a
            // 5,000,000,000-byte candidate records 4,294,967,295.
            SampleAccessInfo.Value.typeSize = (candidateTypeSize > uint.MaxValue)
                ? uint.MaxValue
                : (uint)candidateTypeSize;
        }

        public void Dispose()
        {
            if (!this.Disposed)
            {
                // The member info array is freed before the holder that contains its pointer is
                // disposed.
                Marshal.FreeHGlobal(this.SampleAccessInfo.Value.memberAccessInfos);
                this.SampleAccessInfo.Dispose();
                // The flag makes Dispose idempotent, so the native memory is never freed twice.
                this.Disposed = true;
            }
        }

        internal UniquePtr<RTIXCdrSampleAccessInfo> SampleAccessInfo { get; } =
            UniquePtr<RTIXCdrSampleAccessInfo>.New();

        private bool Disposed { get; set; }
    }

    /// <summary>
    /// Manages the <see cref="RTIXCdrSampleAccessInfo" /> for the specified type
    /// </summary>
    /// <typeparam name="T">Type</typeparam>
    internal sealed partial class TypeAccessInfo<T> : TypeAccessInfoBase where T : unmanaged
    {
        /// <summary>
        /// Instance of access info for the specified type
        /// </summary>
        internal static TypeAccessInfo<T> Instance { get; } = new TypeAccessInfo<T>();
    }

    /// <summary>
    /// Manages the <see cref="RTIXCdrSampleAccessInfo" /> for specialized T[] types
    /// </summary>
    internal sealed class ArrayAccessInfo : TypeAccessInfoBase
    {
        /// <summary>
        /// The array binding stores a pointer per sample, so the type size is the platform pointer
        /// size: 8 on 64-bit and 4 on 32-bit.
        /// </summary>
        private ArrayAccessInfo() : base(Marshal.SizeOf<IntPtr>())
        {
        }

        /// <summary>
        /// Instance of access info for the specified type
        /// </summary>
        public static ArrayAccessInfo Instance { get; } = new ArrayAccessInfo();
    }
}
