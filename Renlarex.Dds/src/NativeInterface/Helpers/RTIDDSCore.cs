namespace Renlarex.Dds.NativeInterface.Helpers
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Generated;

    /// <summary>
    /// Stored as one byte, unlike RENLAREXBool which is a 32-bit int, so the two boolean types
    /// cannot be swapped in a struct or signature without shifting every later field.
    /// </summary>
    internal enum DDS_Boolean : byte
    {
        False,
        True,
    }

    /// <summary>
    /// Field order and sizes must match the native layout exactly, since instances are passed by
    /// reference to the native initialize, finalize and copy calls.
    /// </summary>
    internal struct DDS_Locator_t
    {
        internal Int32 kind;

        internal UInt32 port;

        internal KeyHashArray address;

        internal DDS_EncapsulationIdSeq encapsulations;

        /// <summary>
        /// Passed as out, so any earlier contents are ignored and overwritten by the native side.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Locator_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_Locator_t self);

        /// <summary>
        /// Pairs with initialize; the encapsulations sequence is native-owned storage that this
        /// call is expected to release.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Locator_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_Locator_t self);

        /// <summary>
        /// The source is passed read-only with in, while the destination is updated in place
        /// through ref.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Locator_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_Locator_t self, in DDS_Locator_t from);

    }

    internal struct DDS_ProductVersion_t
    {
        /// <summary>
        /// major field
        /// </summary>
        internal byte major;

        /// <summary>
        /// minor field
        /// </summary>
        internal byte minor;

        /// <summary>
        /// release field
        /// </summary>
        internal byte release;

        /// <summary>
        /// revision field
        /// </summary>
        internal byte revision;

    }

    internal struct DDS_ProtocolVersion_t
    {
        internal byte major;

        internal byte minor;

    }

    /// <summary>
    /// Every pointer here is a native handle; an object from create_from_typecode is released
    /// through delete.
    /// </summary>
    internal static class DDS_TypeObject
    {
        [DllImport("nddsc", EntryPoint = "DDS_TypeObject_convert_to_typecode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr convert_to_typecode(IntPtr self);

        [DllImport("nddsc", EntryPoint = "DDS_TypeObject_create_from_typecode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_from_typecode(IntPtr typecode);

        [DllImport("nddsc", EntryPoint = "DDS_TypeObject_delete", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void delete(IntPtr self);

    }

    internal struct DDS_VendorId_t
    {
        /// <summary>
        /// The vendor ID
        /// </summary>
        internal short vendorId;

    }

}
