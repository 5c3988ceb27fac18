/*
 * Maps each supported .NET type onto the matching typed accessor of a NativeDynamicData, so
 * generic code holding an IDynamicDataValue<T> can read or write a member of a dynamic data sample
 * without switching on T itself. Every getter and setter is an explicit interface implementation
 * that forwards to a NativeDynamicData call. Each one comes in two forms: one addresses the member
 * by name and one by integer member id. Arrays of primitives go through the generic
 * GetValues/SetValues helpers, paired with the native array routine for that element type. Bool
 * arrays, char arrays, decimals and nested DynamicData values take extra conversion or
 * construction steps on the way. The class holds no state of its own, so the single shared
 * Instance serves every caller.
 */
using System;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Types.Dynamic;
using Renlarex.Utility;

namespace Renlarex.Dds.NativeInterface
{
    /// <summary>
    /// Helper class to extract or set the values of a dynamic data.
    /// </summary>
    internal class DynamicDataValue :
        IDynamicDataValue<byte>,
        IDynamicDataValue<short>,
        IDynamicDataValue<ushort>,
        IDynamicDataValue<int>,
        IDynamicDataValue<uint>,
        IDynamicDataValue<float>,
        IDynamicDataValue<double>,
        IDynamicDataValue<decimal>,
        IDynamicDataValue<Types.LongDouble>,
        IDynamicDataValue<bool>,
        IDynamicDataValue<char>,
        IDynamicDataValue<long>,
        IDynamicDataValue<ulong>,
        IDynamicDataValue<string>,
        IDynamicDataValue<Types.Dynamic.DynamicData>,
        IDynamicDataValue<byte[]>,
        IDynamicDataValue<short[]>,
        IDynamicDataValue<ushort[]>,
        IDynamicDataValue<int[]>,
        IDynamicDataValue<uint[]>,
        IDynamicDataValue<float[]>,
        IDynamicDataValue<double[]>,
        IDynamicDataValue<Types.LongDouble[]>,
        IDynamicDataValue<bool[]>,
        IDynamicDataValue<char[]>,
        IDynamicDataValue<long[]>,
        IDynamicDataValue<ulong[]>
    {
        /// <summary>
        /// The only object of this type, shared by all callers. Every member is an explicit
        /// interface implementation, so the methods are reachable only after converting this object
        /// to IDynamicDataValue&lt;T&gt; for a concrete T. The class has no fields, so calls
        /// through it touch nothing but the NativeDynamicData passed in.
        /// </summary>
        internal static readonly DynamicDataValue Instance =
            new DynamicDataValue();

        /// <summary>
        /// Private by default accessibility, so Instance is the only object ever created; there is
        /// nothing to initialise per instance.
        /// </summary>
        DynamicDataValue()
        {
            // empty
        }

        /// <summary>
        /// Extracts the value of a member of a dynamic data, given the name of
        /// such a member.
        /// </summary>
        /// <param name="native">The dynamic data.</param>
        /// <param name="memberName">The member name.</param>
        /// <returns>The value of the member in the dynamic data.</returns>
        byte IDynamicDataValue<byte>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // The by-name getters pass memberName through NotNull() before handing it to the
            // native accessor. The by-id getters further down pass the integer id straight
            // through.
            return native.GetByte(memberName.NotNull());
        }

        /// <summary>
        /// short and ushort map to the 16-bit accessors GetInt16 and GetUInt16, so the .NET width
        /// always matches the accessor that is called.
        /// </summary>
        short IDynamicDataValue<short>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetInt16(memberName.NotNull());
        }

        ushort IDynamicDataValue<ushort>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetUInt16(memberName.NotNull());
        }

        int IDynamicDataValue<int>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // int reads through GetInt while uint reads through GetUInt32; the names differ, but
            // both return a 32-bit value here.
            return native.GetInt(memberName.NotNull());
        }

        uint IDynamicDataValue<uint>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetUInt32(memberName.NotNull());
        }

        float IDynamicDataValue<float>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetFloat(memberName.NotNull());
        }

        double IDynamicDataValue<double>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetDouble(memberName.NotNull());
        }

        Types.LongDouble IDynamicDataValue<Types.LongDouble>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // Long double members have a dedicated accessor. The decimal getter below reuses this
            // same accessor rather than one of its own.
            return native.GetLongDouble(memberName.NotNull());
        }

        decimal IDynamicDataValue<decimal>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // No decimal accessor is used: the member is read as a long double and then passed
            // through LongDouble's explicit conversion to decimal. The range and precision of the
            // result are therefore those of that conversion. A decimal member and a long double
            // member look the same to the native side.
            return (decimal)native.GetLongDouble(memberName.NotNull());
        }

        bool IDynamicDataValue<bool>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // Scalar bools are read directly as bool; only bool arrays, further down, travel as
            // bytes.
            return native.GetBool(memberName.NotNull());
        }

        char IDynamicDataValue<char>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetChar(memberName.NotNull());
        }

        long IDynamicDataValue<long>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetInt64(memberName.NotNull());
        }

        ulong IDynamicDataValue<ulong>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetUInt64(memberName.NotNull());
        }

        string IDynamicDataValue<string>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // Strings come back from GetString as a .NET string; no conversion happens in this
            // class.
            return native.GetString(memberName.NotNull());
        }

        /// <summary>
        /// The nested member's type is looked up with GetMemberType(name, 0). The by-id overload
        /// below calls GetMemberType(null, id), following the same name-or-id convention the array
        /// helpers use.
        /// </summary>
        Types.Dynamic.DynamicData
        IDynamicDataValue<Types.Dynamic.DynamicData>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // A new nested record of the member's type is created, and the native routine fills it
            // in place. The caller owns the returned object.
            var result = new Types.Dynamic.DynamicData(
                DynamicType.FromNative(native.GetMemberType(memberName.NotNull(), 0)));
            native.GetComplex(
                memberName.NotNull(),
                result.NotNull().Native);
            return result;
        }

        // Member ID

        byte IDynamicDataValue<byte>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // By-id getters call the same accessor as their by-name counterparts, but pass the
            // integer member id. No range or existence check on memberId happens in this class.
            return native.GetByte(memberId);
        }

        short IDynamicDataValue<short>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetInt16(memberId);
        }

        ushort IDynamicDataValue<ushort>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetUInt16(memberId);
        }

        int IDynamicDataValue<int>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetInt(memberId);
        }

        uint IDynamicDataValue<uint>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetUInt32(memberId);
        }

        float IDynamicDataValue<float>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // float and double each keep their own accessor, GetFloat and GetDouble, so no
            // widening or narrowing happens between them.
            return native.GetFloat(memberId);
        }

        double IDynamicDataValue<double>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetDouble(memberId);
        }

        Types.LongDouble IDynamicDataValue<Types.LongDouble>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetLongDouble(memberId);
        }

        decimal IDynamicDataValue<decimal>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // Same long-double-then-explicit-cast path as the by-name decimal getter, with the
            // member selected by id.
            return (decimal)native.GetLongDouble(memberId);
        }

        bool IDynamicDataValue<bool>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetBool(memberId);
        }

        char IDynamicDataValue<char>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetChar(memberId);
        }

        long IDynamicDataValue<long>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // 64-bit members use GetInt64 and GetUInt64, mirroring the by-name long and ulong
            // getters.
            return native.GetInt64(memberId);
        }

        ulong IDynamicDataValue<ulong>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetUInt64(memberId);
        }

        string IDynamicDataValue<string>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetString(memberId);
        }

        Types.Dynamic.DynamicData
        IDynamicDataValue<Types.Dynamic.DynamicData>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // The member type is looked up with a null name and the id; the result is wrapped by
            // DynamicType.FromNative to size the new record before GetComplex fills it.
            var result = new Types.Dynamic.DynamicData(
                DynamicType.FromNative(native.GetMemberType(null, memberId)));
            // A new nested record of the member's type is created and filled through its Native
            // handle, the same as the by-name overload.
            native.GetComplex(memberId, result.NotNull().Native);
            return result;
        }

        // Arrays of primitives

        byte[] IDynamicDataValue<byte[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // GetValues receives the member name, 0 as the id, and the native routine that reads
            // the array. Octet is the IDL name for an unsigned 8-bit value, which is why byte[]
            // pairs with get_octet_array.
            return native.GetValues<byte>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_octet_array);
        }

        short[] IDynamicDataValue<short[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // short[] pairs with get_short_array; in IDL naming short is the 16-bit signed type.
            return native.GetValues<short>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_short_array);
        }

        ushort[] IDynamicDataValue<ushort[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // ushort[] pairs with get_ushort_array, the unsigned 16-bit counterpart.
            return native.GetValues<ushort>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_ushort_array);
        }

        int[] IDynamicDataValue<int[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // In IDL, long is 32-bit and long long is 64-bit, so int[] reads through
            // get_long_array and long[] through get_longlong_array. Swapping the two would pair
            // 4-byte .NET elements with 8-byte native ones.
            return native.GetValues<int>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_long_array);
        }

        uint[] IDynamicDataValue<uint[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // uint[] follows the same IDL naming and pairs with get_ulong_array.
            return native.GetValues<uint>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_ulong_array);
        }

        float[] IDynamicDataValue<float[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetValues<float>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_float_array);
        }

        double[] IDynamicDataValue<double[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            return native.GetValues<double>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_double_array);
        }

        Types.LongDouble[] IDynamicDataValue<Types.LongDouble[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // The long double array routine comes from DDS_DynamicDataExt rather than the
            // Generated bindings, as does the boolean routine below. Both are handed to GetValues
            // in exactly the same way as the generated ones.
            return native.GetValues<Types.LongDouble>(
                memberName.NotNull(),
                0,
                DDS_DynamicDataExt.get_longdouble_array);
        }

        bool[] IDynamicDataValue<bool[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // Booleans are transported as a byte array: GetValues<byte> reads the raw elements
            // through get_boolean_array.
            var temp = native.GetValues<byte>(
                memberName.NotNull(),
                0,
                DDS_DynamicDataExt.get_boolean_array);
            // Any nonzero byte becomes true and only 0 becomes false. For example, raw bytes {0,
            // 1, 2} become {false, true, true}. Array.ConvertAll builds a new bool[] of the same
            // length.
            return Array.ConvertAll(
                    temp,
                    elem => elem != 0);
        }

        char[] IDynamicDataValue<char[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // Char arrays do not go through GetValues; they use the dedicated GetCharArray method
            // of NativeDynamicData.
            return native.GetCharArray(memberName.NotNull());
        }

        long[] IDynamicDataValue<long[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // long[] pairs with get_longlong_array, the 64-bit signed IDL type.
            return native.GetValues<long>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_longlong_array);
        }

        ulong[] IDynamicDataValue<ulong[]>.GetValue(
            NativeDynamicData native,
            string memberName)
        {
            // ulong[] pairs with get_ulonglong_array, the 64-bit unsigned IDL type.
            return native.GetValues<ulong>(
                memberName.NotNull(),
                0,
                Generated.DDS_DynamicData.get_ulonglong_array);
        }

        // Member ID

        byte[] IDynamicDataValue<byte[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // By-id array getters pass null as the name and the id as the second argument. This
            // mirrors the by-name form, which passes the name and 0.
            return native.GetValues<byte>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_octet_array);
        }

        short[] IDynamicDataValue<short[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetValues<short>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_short_array);
        }

        ushort[] IDynamicDataValue<ushort[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetValues<ushort>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_ushort_array);
        }

        int[] IDynamicDataValue<int[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // As in the by-name form, int[] goes through get_long_array because IDL long is 32
            // bits wide.
            return native.GetValues<int>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_long_array);
        }

        uint[] IDynamicDataValue<uint[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // uint[] by id again pairs with get_ulong_array.
            return native.GetValues<uint>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_ulong_array);
        }

        float[] IDynamicDataValue<float[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetValues<float>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_float_array);
        }

        double[] IDynamicDataValue<double[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            return native.GetValues<double>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_double_array);
        }

        Types.LongDouble[] IDynamicDataValue<Types.LongDouble[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // Long double arrays by id also use the DDS_DynamicDataExt routine.
            return native.GetValues<Types.LongDouble>(
                null,
                memberId,
                DDS_DynamicDataExt.get_longdouble_array);
        }

        bool[] IDynamicDataValue<bool[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // Same byte-based transport as the by-name bool[] getter, with the member chosen by
            // id.
            var temp = native.GetValues<byte>(
                null,
                memberId,
                DDS_DynamicDataExt.get_boolean_array);
            // Nonzero bytes map to true and 0 to false, so {0, 5} becomes {false, true}.
            return Array.ConvertAll(
                    temp,
                    elem => elem != 0);
        }

        char[] IDynamicDataValue<char[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // GetCharArray also has an id overload, so char arrays bypass GetValues here as well.
            return native.GetCharArray(memberId);
        }

        long[] IDynamicDataValue<long[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // long[] by id reads through get_longlong_array, matching its by-name twin.
            return native.GetValues<long>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_longlong_array);
        }

        ulong[] IDynamicDataValue<ulong[]>.GetValue(
            NativeDynamicData native,
            int memberId)
        {
            // ulong[] by id reads through get_ulonglong_array.
            return native.GetValues<ulong>(
                null,
                memberId,
                Generated.DDS_DynamicData.get_ulonglong_array);
        }

        /// <summary>
        /// Sets the value of a member of a dynamic data, given the name of
        /// such a member.
        /// </summary>
        /// <param name="native">The dynamic data.</param>
        /// <param name="memberName">The member name.</param>
        /// <param name="value">The new value of the member.</param>
        void IDynamicDataValue<int>.SetValue(
            NativeDynamicData native,
            string memberName,
            int value)
        {
            // Each scalar setter forwards to the native.SetValue overload picked at compile time
            // from the static type of value. The interface's type argument therefore decides which
            // native setter runs; a short, for example, reaches SetValue(string, short), not the
            // int overload.
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<short>.SetValue(
            NativeDynamicData native,
            string memberName,
            short value)
        {
            // The short value keeps its static type, so the 16-bit SetValue overload is chosen
            // rather than a widened int one.
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<uint>.SetValue(
            NativeDynamicData native,
            string memberName,
            uint value)
        {
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<ushort>.SetValue(
            NativeDynamicData native,
            string memberName,
            ushort value)
        {
            // ushort likewise selects its own unsigned 16-bit overload.
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<float>.SetValue(
            NativeDynamicData native,
            string memberName,
            float value)
        {
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<double>.SetValue(
            NativeDynamicData native,
            string memberName,
            double value)
        {
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<Types.LongDouble>.SetValue(
            NativeDynamicData native,
            string memberName,
            Types.LongDouble value)
        {
            // LongDouble values go to SetValue unchanged; the decimal setter below converts to
            // this type first.
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<decimal>.SetValue(
            NativeDynamicData native,
            string memberName,
            decimal value)
        {
            // The decimal is cast explicitly to LongDouble, so it is stored through the long
            // double overload. Reading it back goes through the reverse cast in the decimal
            // getter; a round trip therefore passes through both conversions.
            native.SetValue(
                memberName.NotNull(),
                (Types.LongDouble)value);
        }

        void IDynamicDataValue<char>.SetValue(
            NativeDynamicData native,
            string memberName,
            char value)
        {
            // char is passed as char, so overload resolution does not turn it into a ushort or
            // int.
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<bool>.SetValue(
            NativeDynamicData native,
            string memberName,
            bool value)
        {
            // Scalar bools reach SetValue as bool; only bool arrays are turned into bytes in this
            // class.
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<byte>.SetValue(
            NativeDynamicData native,
            string memberName,
            byte value)
        {
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<long>.SetValue(
            NativeDynamicData native,
            string memberName,
            long value)
        {
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<ulong>.SetValue(
            NativeDynamicData native,
            string memberName,
            ulong value)
        {
            native.SetValue(
                memberName.NotNull(),
                value);
        }

        void IDynamicDataValue<string>.SetValue(
            NativeDynamicData native,
            string memberName,
            string value)
        {
            // For strings, both the name and the value pass through NotNull(). The value-type
            // setters above only do this for the name, because their value cannot be null.
            native.SetValue(
                memberName.NotNull(),
                value.NotNull());
        }

        void IDynamicDataValue<Types.Dynamic.DynamicData>.SetValue(
            NativeDynamicData native,
            string memberName,
            Types.Dynamic.DynamicData value)
        {
            // The nested record is handed to SetValue as an object; the getter's create-then-fill
            // steps are not needed in this direction.
            native.SetValue(
                memberName.NotNull(),
                value.NotNull());
        }

        // Member ID

        void IDynamicDataValue<int>.SetValue(
            NativeDynamicData native,
            int memberId,
            int value)
        {
            // By-id setters select the SetValue overload from the value's static type, just as the
            // by-name ones do, with the id in place of the name. The id is an int and needs no
            // NotNull().
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<short>.SetValue(
            NativeDynamicData native,
            int memberId,
            short value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<uint>.SetValue(
            NativeDynamicData native,
            int memberId,
            uint value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<ushort>.SetValue(
            NativeDynamicData native,
            int memberId,
            ushort value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<float>.SetValue(
            NativeDynamicData native,
            int memberId,
            float value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<double>.SetValue(
            NativeDynamicData native,
            int memberId,
            double value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<Types.LongDouble>.SetValue(
            NativeDynamicData native,
            int memberId,
            Types.LongDouble value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<decimal>.SetValue(
            NativeDynamicData native,
            int memberId,
            decimal value)
        {
            // Same decimal-to-LongDouble cast as the by-name setter, so both forms store a long
            // double.
            native.SetValue(
                memberId,
                (Types.LongDouble)value);
        }

        void IDynamicDataValue<char>.SetValue(
            NativeDynamicData native,
            int memberId,
            char value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<bool>.SetValue(
            NativeDynamicData native,
            int memberId,
            bool value)
        {
            // bool by id goes to SetValue directly, with no byte conversion.
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<byte>.SetValue(
            NativeDynamicData native,
            int memberId,
            byte value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<long>.SetValue(
            NativeDynamicData native,
            int memberId,
            long value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<ulong>.SetValue(
            NativeDynamicData native,
            int memberId,
            ulong value)
        {
            native.SetValue(
                memberId,
                value);
        }

        void IDynamicDataValue<string>.SetValue(
            NativeDynamicData native,
            int memberId,
            string value)
        {
            // The string value still passes through NotNull(); only the name argument is replaced
            // by the id.
            native.SetValue(
                memberId,
                value.NotNull());
        }

        void IDynamicDataValue<Types.Dynamic.DynamicData>.SetValue(
            NativeDynamicData native,
            int memberId,
            Types.Dynamic.DynamicData value)
        {
            // The nested DynamicData value passes through NotNull() before being written by id.
            native.SetValue(
                memberId,
                value.NotNull());
        }

        // Arrays of primitives

        void IDynamicDataValue<int[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            int[] value)
        {
            // Array setters pass the name, 0 as the id, the array and the native write routine, in
            // the same order as GetValues. int[] uses set_long_array because IDL long is 32 bits
            // wide.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_long_array);
        }

        void IDynamicDataValue<short[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            short[] value)
        {
            // short[] writes through set_short_array, the 16-bit signed routine.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_short_array);
        }

        void IDynamicDataValue<uint[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            uint[] value)
        {
            // uint[] writes through set_ulong_array, the unsigned 32-bit IDL routine.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_ulong_array);
        }

        void IDynamicDataValue<ushort[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            ushort[] value)
        {
            // ushort[] writes through set_ushort_array.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_ushort_array);
        }

        void IDynamicDataValue<float[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            float[] value)
        {
            // float[] and double[] each use their own routine, so no element conversion takes
            // place.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_float_array);
        }

        void IDynamicDataValue<double[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            double[] value)
        {
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_double_array);
        }

        void IDynamicDataValue<Types.LongDouble[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            Types.LongDouble[] value)
        {
            // Long double arrays are written with the DDS_DynamicDataExt routine, mirroring the
            // getter.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                DDS_DynamicDataExt.set_longdouble_array);
        }

        void IDynamicDataValue<char[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            char[] value)
        {
            // Char arrays go to SetCharArray with the name and array passed as given.
            native.SetCharArray(memberName, value);
        }

        void IDynamicDataValue<bool[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            bool[] value)
        {
            // Each true becomes 1 and each false becomes 0, so {true, false, true} becomes {1, 0,
            // 1}. The bytes land in a new array and the caller's bool[] is not modified. If value
            // is null, Array.ConvertAll throws ArgumentNullException before any native call.
            byte[] temp = Array.ConvertAll(
                    value,
                    elem => (byte)(elem ? 1 : 0));
            // The converted bytes go out through set_boolean_array from DDS_DynamicDataExt, the
            // counterpart of the byte-based read in the bool[] getter.
            native.SetValues(
                memberName.NotNull(),
                0,
                temp,
                DDS_DynamicDataExt.set_boolean_array);
        }

        void IDynamicDataValue<byte[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            byte[] value)
        {
            // byte[] writes through set_octet_array, the unsigned 8-bit IDL routine.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_octet_array);
        }

        void IDynamicDataValue<long[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            long[] value)
        {
            // long[] writes through set_longlong_array, the 64-bit signed routine.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_longlong_array);
        }

        void IDynamicDataValue<ulong[]>.SetValue(
            NativeDynamicData native,
            string memberName,
            ulong[] value)
        {
            // ulong[] writes through set_ulonglong_array, the 64-bit unsigned routine.
            native.SetValues(
                memberName.NotNull(),
                0,
                value.NotNull(),
                Generated.DDS_DynamicData.set_ulonglong_array);
        }

        // Member ID

        void IDynamicDataValue<int[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            int[] value)
        {
            // By-id array setters pass null as the name and the id next, the mirror of the by-name
            // form's name and 0.
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_long_array);
        }

        void IDynamicDataValue<short[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            short[] value)
        {
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_short_array);
        }

        void IDynamicDataValue<uint[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            uint[] value)
        {
            // uint[] by id writes through set_ulong_array, as in the by-name form.
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_ulong_array);
        }

        void IDynamicDataValue<ushort[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            ushort[] value)
        {
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_ushort_array);
        }

        void IDynamicDataValue<float[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            float[] value)
        {
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_float_array);
        }

        void IDynamicDataValue<double[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            double[] value)
        {
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_double_array);
        }

        void IDynamicDataValue<Types.LongDouble[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            Types.LongDouble[] value)
        {
            // Long double arrays by id also use the DDS_DynamicDataExt routine.
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                DDS_DynamicDataExt.set_longdouble_array);
        }

        void IDynamicDataValue<char[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            char[] value)
        {
            // Char arrays by id go to the id overload of SetCharArray.
            native.SetCharArray(memberId, value);
        }

        void IDynamicDataValue<bool[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            bool[] value)
        {
            // Same true-to-1, false-to-0 conversion as the by-name bool[] setter, producing a new
            // byte array of equal length.
            byte[] temp = Array.ConvertAll(
                    value,
                    elem => (byte)(elem ? 1 : 0));
            // The bytes are written by id through the same DDS_DynamicDataExt boolean routine.
            native.SetValues(
                null,
                memberId,
                temp,
                DDS_DynamicDataExt.set_boolean_array);
        }

        void IDynamicDataValue<byte[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            byte[] value)
        {
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_octet_array);
        }

        void IDynamicDataValue<long[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            long[] value)
        {
            // long[] by id writes through set_longlong_array.
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_longlong_array);
        }

        void IDynamicDataValue<ulong[]>.SetValue(
            NativeDynamicData native,
            int memberId,
            ulong[] value)
        {
            // ulong[] by id writes through set_ulonglong_array, matching the by-id getter's
            // routine.
            native.SetValues(
                null,
                memberId,
                value.NotNull(),
                Generated.DDS_DynamicData.set_ulonglong_array);
        }
    }
}
