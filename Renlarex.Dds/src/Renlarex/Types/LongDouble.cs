/*
 * Holds a decimal as the four 32-bit words that Decimal.GetBits returns, so the struct can be
 * built from a decimal, double, int or raw word array and turned back into a decimal on demand.
 * Every formatting, comparison and IConvertible member rebuilds the decimal through ToDecimal and
 * hands it to the matching decimal or Convert call; only Equals works on the raw words.
 */
using System;

namespace Renlarex.Types
{
    /// <summary>
    /// Represents a long double value, stored as a decimal.
    /// </summary>
    public struct LongDouble
        : IFormattable,
          IConvertible,
          IEquatable<LongDouble>,
          IComparable<LongDouble>
    {
        /// <summary>
        /// Words 0 to 2 hold the low, middle and high parts of the 96-bit integer, and word 3 holds
        /// the scale and sign flags, as in Decimal.GetBits; the default value reads as 0.
        /// </summary>
        public int Int0 { get; set; }
        public int Int1 { get; set; }
        public int Int2 { get; set; }
        public int Int3 { get; set; }

        /// <summary>
        /// Only the first four elements are read, so a shorter array throws
        /// IndexOutOfRangeException and any extra elements are ignored.
        /// </summary>
        public LongDouble(int[] ints)
        {
            (int int0, int int1, int int2, int int3) = (ints[0], ints[1], ints[2], ints[3]);
            (Int0, Int1, Int2, Int3) = (int0, int1, int2, int3);
        }

        public LongDouble(decimal value)
            : this(Decimal.GetBits(value))
        {
        }

        /// <summary>
        /// The cast throws OverflowException for NaN, infinities and magnitudes beyond the decimal
        /// range, and keeps at most 15 significant digits.
        /// </summary>
        public LongDouble(double value)
            : this((decimal)value)
        {
        }

        public LongDouble(int value)
            : this((decimal)value)
        {
        }

        public int[] GetBits()
        {
            return new int[] { Int0, Int1, Int2, Int3 };
        }

        /// <summary>
        /// The decimal constructor validates the flags word, so words set through the public
        /// setters with an invalid scale or invalid flag bits make this throw ArgumentException.
        /// </summary>
        public decimal ToDecimal()
        {
            return new decimal(GetBits());
        }

        public static explicit operator decimal(LongDouble value)
        {
            return value.ToDecimal();
        }

        public static explicit operator LongDouble(decimal value)
        {
            return new LongDouble(value);
        }

        public override string ToString()
        {
            return ToDecimal().ToString();
        }

        /// <summary>
        /// Compares raw words rather than values, so 1.0m and 1.00m, whose scales differ, are
        /// unequal here even though CompareTo returns 0 for them.
        /// </summary>
        public bool Equals(LongDouble other)
        {
            (int a0, int a1, int a2, int a3) = (Int0, Int1, Int2, Int3);
            (int b0, int b1, int b2, int b3) = (other.Int0, other.Int1, other.Int2, other.Int3);
            return (a0 == b0) && (a1 == b1) && (a2 == b2) && (a3 == b3);
        }

        public int CompareTo(LongDouble other)
        {
            return ToDecimal().CompareTo(other.ToDecimal());
        }

        string IFormattable.ToString(string format, IFormatProvider formatProvider)
        {
            return ToDecimal().ToString(format, formatProvider);
        }

        /// <summary>
        /// Reports TypeCode.Decimal, so Convert treats this value as a decimal.
        /// </summary>
        TypeCode IConvertible.GetTypeCode()
        {
            return ToDecimal().GetTypeCode();
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            return Convert.ToBoolean(ToDecimal(), provider);
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(ToDecimal(), provider);
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            // Convert has no decimal-to-char conversion, so this throws InvalidCastException;
            // ToDateTime does the same.
            return Convert.ToChar(ToDecimal(), provider);
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(ToDecimal(), provider);
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return ToDecimal();
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(ToDecimal(), provider);
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(ToDecimal(), provider);
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            // Rounds to the nearest integer with ties going to even, so 2.5 gives 2 and 3.5 gives
            // 4, and throws OverflowException outside the Int32 range; the other integer
            // conversions follow the same rule.
            return Convert.ToInt32(ToDecimal(), provider);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(ToDecimal(), provider);
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(ToDecimal(), provider);
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(ToDecimal(), provider);
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return Convert.ToString(ToDecimal(), provider);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(ToDecimal(), provider);
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(ToDecimal(), provider);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(ToDecimal(), provider);
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return Convert.ChangeType(ToDecimal(), conversionType, provider);
        }
    }
}
