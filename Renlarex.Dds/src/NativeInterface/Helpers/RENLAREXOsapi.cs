/*
 * Declares the interop-side mirrors of native structs and enums, an interface for native sequence
 * wrappers, and two delegate shapes for converting between managed values and native structs.
 * Structs here use the default sequential layout, so each field's order and width must match the
 * native counterpart; reordering, resizing or dropping a field shifts every later offset.
 * RENLAREXBool is four bytes and RTIXCdrBoolean is one, so they cannot be swapped inside a struct.
 */
namespace Renlarex.Dds.NativeInterface.Helpers
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Receives the native struct by reference and returns the managed value built from it;
    /// ToNativeDelegate at the end of the file goes the other way, filling a caller-supplied native
    /// struct in place.
    /// </summary>
    internal delegate TManaged FromNativeDelegate<TManaged, TNative>(ref TNative native);

    #region Sequence interface

    /// <summary>
    /// An interface for native sequence wrappers.
    ///
    /// Sequence wrappers can be copied by case to the managed sequence type.
    /// </summary>
    /// <typeparam name="TSequence">
    /// The code generated native struct for the sequence. e.g DDS_LongSeq.
    /// </typeparam>
    public interface INativeSequence<TSequence> where TSequence : struct
    {
        int Length { get; }

        void Initialize();

        void Destroy();

        void CopyFrom(ref TSequence other);

        void EnsureLength(int length);

        /// <summary>
        /// Returns a raw pointer to the element at index inside the sequence's storage rather than
        /// a copy of the element.
        /// </summary>
        IntPtr GetReference(int index);
    }

    #endregion

    internal enum RENLAREXBool : int
    {
        False,
        True,
    }

    /// <summary>
    /// Pointer fields hold native addresses, and the byte-sized _endian and _nativeEndian sit
    /// between wider fields, so field widths matter as much as field order.
    /// </summary>
    internal struct RENLAREXCdrStream
    {
        internal IntPtr _buffer;

        internal IntPtr _relativeBuffer;

        internal IntPtr _tmpRelativeBuffer;

        internal Int32 _bufferLength;

        internal IntPtr _currentPosition;

        internal Int32 _needByteSwap;

        internal Byte _endian;

        internal Byte _nativeEndian;

        internal UInt16 _encapsulationKind;

        internal UInt16 _encapsulationOptions;

        internal Int32 _zeroOnAlign;

        internal UInt32 _bitBuffer;

        internal Int32 _bitBufferLength;

        internal RENLAREXBool _dirty;

        internal IntPtr _userData;

        /// <summary>
        /// Embedded by value, so its three four-byte flags take 12 bytes at this position instead
        /// of a pointer.
        /// </summary>
        internal RENLAREXCdrStreamXTypesState _xTypesState;

        internal IntPtr _context;

        internal RENLAREXBool _isCompressionEnabledOnEncapsulation;

    }

    internal struct RENLAREXCdrStreamXTypesState
    {
        internal RENLAREXBool skipListEndId;

        internal RENLAREXBool useExtendedId;

        internal RENLAREXBool unassignable;

    }

    internal struct RENLAREXOsapiHash
    {
        internal KeyHashArray value;

        internal Byte length;

        internal Byte flags;

    }

    internal enum RTIXCdrBoolean : byte
    {
        False,
        True,
    }

    internal struct RTIXCdrMemberAccessInfo
    {
        internal int bindingMemberValueOffset;

        /// <summary>
        /// These readonly ints are never assigned from managed code, yet each still takes four
        /// bytes, which places skipDeserialization at byte offset 16 (0 + 4 + 4 + 4 + 4).
        /// </summary>
        internal readonly int unused1;

        internal readonly int unused2;

        internal readonly int unused3;

        internal RTIXCdrBoolean skipDeserialization;

    }

    internal struct RTIXCdrSampleAccessInfo
    {
        internal char languageBinding;

        internal uint typeSize;

        /// <summary>
        /// Like the fields above, these keep their slots only so the later fields land at the
        /// offsets the native struct expects.
        /// </summary>
        internal readonly uint unused1;

        internal readonly uint unused2;

        internal readonly uint unused3;

        internal RTIXCdrBoolean useGetMemberValueOnlyWithRef;

        internal IntPtr getMemberValuePointerFcn;

        internal IntPtr setMemberElementCountFcn;

        internal IntPtr setMemberElementValueFcn;

        internal IntPtr finalizeMemberValueFcn;

        internal IntPtr memberAccessInfos;

        [DllImport("nddscore", EntryPoint = "RTIXCdrSampleAccessInfo_isFlatDataLanguageBinding", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RTIXCdrBoolean isFlatDataLanguageBinding(char languageBinding);

    }

    /// <summary>
    /// Each big-endian and little-endian pair differs only in its low bit, so LE is BE + 1 (0 → 1,
    /// 6 → 7).
    /// </summary>
    internal static class RENLAREX_CDR_ENCAPSULATION_ID {
        public const ushort CDR_BE = 0;
        public const ushort CDR_LE = 1;
        public const ushort CDR2_BE = 6;
        public const ushort CDR2_LE = 7;
    };

    internal delegate void ToNativeDelegate<TManaged, TNative>(TManaged managed, ref TNative native);
}
