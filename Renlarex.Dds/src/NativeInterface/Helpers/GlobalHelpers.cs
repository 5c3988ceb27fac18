/*
 * Converts values between the generated native DDS structs and enums and their managed
 * counterparts: booleans, sequence numbers, durations, times and type kinds, plus raw pointer
 * reads and writes. Each conversion is a stateless static method, and most are extension methods,
 * so callers can write value.ToNative(...) or native.FromNative(). The only shared state is the
 * constant used to split sequence numbers into high and low halves.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Generated;
using Omg.Dds.Core;
using Omg.Types.Dynamic;
using System.Runtime.CompilerServices;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal static class GlobalHelpers
    {
        /// <summary>
        /// 2^32, the weight of the high word: a 64-bit sequence number equals high * 2^32 + low,
        /// with low holding the bottom 32 bits.
        /// </summary>
        const long MAX_LOW_SN = 0x100000000L;
        #region Boolean helper
        /// <summary>
        /// Only the exact True value yields true; any other native value, not just False, yields
        /// false.
        /// </summary>
        internal static bool FromNative(this DDS_Boolean b)
        {
            return b == DDS_Boolean.True ? true : false;
        }

        internal static DDS_Boolean ToNative(this bool b)
        {
            return b ? DDS_Boolean.True : DDS_Boolean.False;
        }
        #endregion

        #region SequenceNumber helper
        internal static long FromNative(this NativeInterface.Generated.DDS_SequenceNumber_t sn)
        {
            // The multiplication by a long constant widens high to long, so the product cannot
            // overflow 32 bits. Example: high 1, low 5 gives 4294967296 + 5 = 4294967301. The
            // sentinel pair high -1, low 0xFFFFFFFF gives -4294967296 + 4294967295 = -1.
            return sn.high * MAX_LOW_SN + sn.low;
        }

        /// <summary>
        /// Not an extension method: the struct is produced through the out parameter, and both
        /// fields are assigned on every path, as out requires.
        /// </summary>
        internal static void ToNative(out NativeInterface.Generated.DDS_SequenceNumber_t sn, long value)
        {
            // -1 is handled by itself so that it maps to the pair high -1, low 0xFFFFFFFF, which
            // FromNative turns back into -1.
            if (value == -1L)
            {
                sn.high = -1;
                sn.low = 0xFFFFFFFF;
            }
            else
            {
                // For a nonnegative value, the quotient is the high word and the remainder is the
                // low word; for example, 4294967301 splits into high 1, low 5.
                sn.high = (int)(value / MAX_LOW_SN);
                sn.low = (UInt32)(value % MAX_LOW_SN);
            }
        }
        #endregion

        #region Duration helper
        /// <summary>
        /// Writes only sec and nanosec into the caller's struct, which is passed by ref so it is
        /// filled in place without being copied back.
        /// </summary>
        internal static void ToNative(this Omg.Dds.Core.Duration duration, ref NativeInterface.Generated.DDS_Duration_t native)
        {
            native.sec = duration.Seconds;
            native.nanosec = duration.Nanoseconds;
        }

        internal static Omg.Dds.Core.Duration FromNative(this NativeInterface.Generated.DDS_Duration_t native)
        {
            return new Omg.Dds.Core.Duration(native.sec, native.nanosec);
        }
        #endregion

        #region Time helper
        internal static void ToNative(this Omg.Dds.Core.Time time, ref NativeInterface.Generated.DDS_Time_t native)
        {
            native.sec = time.Seconds;
            native.nanosec = time.Nanoseconds;
        }

        internal static Omg.Dds.Core.Time FromNative(this NativeInterface.Generated.DDS_Time_t native)
        {
            return new Omg.Dds.Core.Time(native.sec, native.nanosec);
        }
        #endregion

        #region Generic pointer dereferencing and assignment
        /// <summary>
        /// Copies the struct at ptr into a managed value with Marshal.PtrToStructure, so ptr must
        /// point to a valid T.
        /// </summary>
        internal static T Dereference<T>(this IntPtr ptr) where T : unmanaged
        {
            return Marshal.PtrToStructure<T>(ptr);
        }

        /// <summary>
        /// Writes value straight into unmanaged memory at ptr, which must point to writable storage
        /// at least the size of T.
        /// </summary>
        internal static unsafe void Assign<T>(this IntPtr ptr, T value) where T : unmanaged
        {
            T* pointer = (T*)ptr;
            *pointer = value;
        }

        /// <summary>
        /// Stores sourceSinglePtr into the pointer slot at destinationDoublePtr, for example to
        /// fill a native T** out parameter. T only types the pointer and does not change what is
        /// written.
        /// </summary>
        internal static unsafe void AssignToDoublePointer<T>(this IntPtr destinationDoublePtr, IntPtr sourceSinglePtr) where T : unmanaged
        {
            T** pointer = (T**)destinationDoublePtr;
            *pointer = (T*)sourceSinglePtr;
        }

        internal static unsafe void AssignNullToDoublePointer(this IntPtr destinationDoublePtr)
        {
            void** pointer = (void**)destinationDoublePtr;
            *pointer = null;
        }


        #endregion

        #region TypeKind
        // Converts a Native.DDS_TCKind value to Omg.Types.Dynamic.TypeKind value.
        internal static TypeKind FromNative(this NativeInterface.Generated.DDS_TCKind nativeKind)
        {
            // DDS_TK_VALUE and DDS_TK_SPARSE both map to Structure, and DDS_TK_NULL maps to None.
            // Any kind not listed throws an ArgumentException that names the value.
            switch (nativeKind)
            {
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_SHORT:
                    return TypeKind.Int16;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_LONG:
                    return TypeKind.Int32;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_USHORT:
                    return TypeKind.Uint16;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_ULONG:
                    return TypeKind.UInt32;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_FLOAT:
                    return TypeKind.Float32;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_DOUBLE:
                    return TypeKind.Float64;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_BOOLEAN:
                    return TypeKind.Boolean;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_CHAR:
                    return TypeKind.Char8;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_OCTET:
                    return TypeKind.Uint8;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_STRUCT:
                    return TypeKind.Structure;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_UNION:
                    return TypeKind.Union;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_ENUM:
                    return TypeKind.Enumeration;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_STRING:
                    return TypeKind.String;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_SEQUENCE:
                    return TypeKind.Sequence;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_ARRAY:
                    return TypeKind.Array;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_ALIAS:
                    return TypeKind.Alias;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_LONGLONG:
                    return TypeKind.Int64;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_ULONGLONG:
                    return TypeKind.UInt64;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_LONGDOUBLE:
                    return TypeKind.Float128;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_WCHAR:
                    return TypeKind.Char16;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_WSTRING:
                    return TypeKind.WideString;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_VALUE:
                    return TypeKind.Structure;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_SPARSE:
                    return TypeKind.Structure;
                case NativeInterface.Generated.DDS_TCKind.DDS_TK_NULL:
                    return TypeKind.None;
                default:
                    throw new ArgumentException(string.Format("illegal type kind value {0}", nativeKind));
            }
        }
        #endregion
    }
}
