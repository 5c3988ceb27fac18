/*
 * Maps each supported CLR primitive type to its native DDS primitive type code, looked up once
 * from the native type-code factory. A single non-generic singleton implements
 * INativePrimitiveTypeCode<T> for every supported T. Each of its explicit GetPrimitiveTypeCode
 * methods returns a NativeTypeCode cached in a static field. The generic
 * NativePrimitiveTypeCode<T> exposes that singleton as INativePrimitiveTypeCode<T>, so callers
 * choose the mapping by type argument rather than by switching on a kind. Some CLR types share one
 * native code: sbyte and byte both use the octet code, and decimal and LongDouble both use the
 * long double code.
 */
using Renlarex.Dds.NativeInterface.Generated;
using LongDoubleStruct = Renlarex.Types.LongDouble;

namespace Renlarex.Dds.NativeInterface
{
    class NativePrimitiveTypeCode
        : INativePrimitiveTypeCode<sbyte>,
          INativePrimitiveTypeCode<byte>,
          INativePrimitiveTypeCode<short>,
          INativePrimitiveTypeCode<ushort>,
          INativePrimitiveTypeCode<int>,
          INativePrimitiveTypeCode<uint>,
          INativePrimitiveTypeCode<float>,
          INativePrimitiveTypeCode<double>,
          INativePrimitiveTypeCode<bool>,
          INativePrimitiveTypeCode<char>,
          INativePrimitiveTypeCode<long>,
          INativePrimitiveTypeCode<ulong>,
          INativePrimitiveTypeCode<decimal>,
          INativePrimitiveTypeCode<LongDoubleStruct>,
          INativePrimitiveTypeCode<Types.Dynamic.DynamicTypeFactory.WideCharType>
    {
        /// <summary>
        /// Shared instance for all callers, since the type holds no instance state; the generic
        /// class below casts it to the interface it needs.
        /// </summary>
        internal static readonly NativePrimitiveTypeCode Instance = new NativePrimitiveTypeCode();

        /// <summary>
        /// Private, so the static Instance stays the only object of this type.
        /// </summary>
        private NativePrimitiveTypeCode()
        {
        }

        #region Static Fields

        /// <summary>
        /// Each field is set once by the static constructor and never reassigned, so repeated calls
        /// to the matching GetPrimitiveTypeCode return the same NativeTypeCode object.
        /// </summary>
        private static readonly NativeTypeCode sbyteTc;
        private static readonly NativeTypeCode byteTc;
        private static readonly NativeTypeCode shortTc;
        private static readonly NativeTypeCode ushortTc;
        private static readonly NativeTypeCode intTc;
        private static readonly NativeTypeCode uintTc;
        private static readonly NativeTypeCode floatTc;
        private static readonly NativeTypeCode doubleTc;
        private static readonly NativeTypeCode boolTc;
        private static readonly NativeTypeCode charTc;
        private static readonly NativeTypeCode longTc;
        private static readonly NativeTypeCode ulongTc;
        private static readonly NativeTypeCode longDoubleTc;
        private static readonly NativeTypeCode wcharTc;

        #endregion

        /// <summary>
        /// Runs before the type is first used, including the first read of Instance, so every field
        /// is set before any GetPrimitiveTypeCode call.
        /// </summary>
        static NativePrimitiveTypeCode()
        {
            // Every lookup below goes through this one factory instance.
            var factory = (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance();
            // sbyte and byte both get a code of kind DDS_TK_OCTET, so the native layer describes
            // signed and unsigned bytes the same way.
            sbyteTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_OCTET));
            byteTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_OCTET));
            shortTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_SHORT));
            ushortTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_USHORT));
            // In IDL naming, DDS_TK_LONG is the 32-bit integer, so it backs int, and uint uses
            // DDS_TK_ULONG; the 64-bit long and ulong use the LONGLONG kinds below.
            intTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_LONG));
            uintTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_ULONG));
            floatTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_FLOAT));
            doubleTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_DOUBLE));
            boolTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_BOOLEAN));
            charTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_CHAR));
            longTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_LONGLONG));
            ulongTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_ULONGLONG));
            // Shared by the decimal and LongDouble mappings.
            longDoubleTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_LONGDOUBLE));
            // Backs WideCharType, while char above gets DDS_TK_CHAR.
            wcharTc = new NativeTypeCode(DDS_TypeCodeFactory.get_primitive_tc(factory, DDS_TCKind.DDS_TK_WCHAR));
        }

        NativeTypeCode INativePrimitiveTypeCode<sbyte>.GetPrimitiveTypeCode()
        {
            return sbyteTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<byte>.GetPrimitiveTypeCode()
        {
            return byteTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<short>.GetPrimitiveTypeCode()
        {
            return shortTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<ushort>.GetPrimitiveTypeCode()
        {
            return ushortTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<int>.GetPrimitiveTypeCode()
        {
            return intTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<uint>.GetPrimitiveTypeCode()
        {
            return uintTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<float>.GetPrimitiveTypeCode()
        {
            return floatTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<double>.GetPrimitiveTypeCode()
        {
            return doubleTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<bool>.GetPrimitiveTypeCode()
        {
            return boolTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<char>.GetPrimitiveTypeCode()
        {
            return charTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<long>.GetPrimitiveTypeCode()
        {
            return longTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<ulong>.GetPrimitiveTypeCode()
        {
            return ulongTc;
        }

        /// <summary>
        /// decimal gets the same long double code as LongDouble, so both produce the same native
        /// type.
        /// </summary>
        NativeTypeCode INativePrimitiveTypeCode<decimal>.GetPrimitiveTypeCode()
        {
            return longDoubleTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<LongDoubleStruct>.GetPrimitiveTypeCode()
        {
            return longDoubleTc;
        }

        NativeTypeCode INativePrimitiveTypeCode<Types.Dynamic.DynamicTypeFactory.WideCharType>.GetPrimitiveTypeCode()
        {
            return wcharTc;
        }
    }

    /// <summary>
    /// Generic front for the singleton, which lets code select a mapping through
    /// NativePrimitiveTypeCode&lt;T&gt;.Instance.
    /// </summary>
    class NativePrimitiveTypeCode<T> : INativePrimitiveTypeCode<T>
    {
        /// <summary>
        /// Because Instance is a cast of the singleton, it resolves only for a T listed among the
        /// singleton's interfaces. The cast runs once for each closed generic type, when the static
        /// property is initialized.
        /// </summary>
        internal static INativePrimitiveTypeCode<T> Instance { get; }
            = (INativePrimitiveTypeCode<T>)NativePrimitiveTypeCode.Instance;

        private NativePrimitiveTypeCode()
        {
        }

        /// <summary>
        /// Throws ArgumentException whose message names typeof(T) and whose parameter name is "T".
        /// </summary>
        NativeTypeCode INativePrimitiveTypeCode<T>.GetPrimitiveTypeCode()
        {
            throw new System.ArgumentException(
                string.Format("Invalid primitive type '{0}'", typeof(T)),
                nameof(T));
        }
    }
}
