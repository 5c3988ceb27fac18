/*
 * Wraps a native dynamic-data sample so callers can read and write members whose layout comes from
 * a DynamicType rather than a compiled class. Nearly every member operation has a by-name and a
 * by-id overload. Name overloads pass id 0 to the native layer, and id overloads pass a null name.
 * Typed access goes through GetValue and SetValue, which dispatch on T. The untyped GetAnyValue
 * and SetAnyValue first read the member's MemberInfo and switch on its kind, then call the typed
 * methods, sending primitive collections through private array helpers. Nested members that those
 * methods refuse are reached through LoanValue.
 */
using System;
using Omg.Types.Dynamic;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.Topics;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    using static Renlarex.Utility.Nullable;

    /// <summary>
    /// DynamicData is a container of data values whose type is defined
    /// dynamically by an instance of <see cref="DynamicType"/> (rather
    /// than statically as a compile-time type).
    /// </summary>
    public sealed class DynamicData : IDisposable, IEquatable<DynamicData>
    {
        /// <summary>
        /// Handle to the native sample behind every operation in this class. It is get-only and set
        /// once in a constructor, so an instance never switches to a different native sample.
        /// Dispose releases it, and Equals, GetHashCode and ToString are all answered through it.
        /// </summary>
        internal NativeDynamicData Native { get; }

        /// <summary>
        /// Gets whether this instance has been disposed.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Wraps a raw native pointer as it is, instead of creating a new sample from a type.
        /// </summary>
        internal DynamicData(IntPtr nativePtr)
        {
            Native = new NativeDynamicData(nativePtr);
        }

        /// <summary>
        /// Adopts an already built native wrapper; no type or property is supplied here, so the
        /// wrapper's own type describes this sample.
        /// </summary>
        internal DynamicData(NativeDynamicData native)
        {
            Native = native;
        }

        /// <summary>
        /// Creates a dynamic data instance based on the given <paramref name="type"/> 
        /// with the default property.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        public DynamicData(DynamicType type)
        {
            // A null property selects the default property, which is the only difference from the
            // two-argument overload.
            Native = new NativeDynamicData(NotNull(type).Native, null);
        }

        /// <summary>
        /// Creates a dynamic data instance based on the given <paramref name="type"/> 
        /// and <paramref name="property"/>.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="property">
        /// The property.
        /// </param>
        public DynamicData(
            DynamicType type,
            DynamicDataProperty property)
        {
            // The type is screened by NotNull and then reused for its Native handle, and the
            // property is screened the same way before both go to the native constructor.
            type = NotNull(type);
            Native = new NativeDynamicData(type.Native, NotNull(property));
        }

        /// <summary>
        /// Gets the type of the sample.
        /// </summary>
        public DynamicType Type => Native.Type;

        /// <summary>
        /// Gets the kind of the dynamic type (see <see cref="Type"/>)
        /// without retrieving the complete type description.
        /// </summary>
        public TypeKind TypeKind => Native.TypeKind;

        /// <summary>
        /// The value of the sample's member count.
        /// </summary>
        public uint MemberCount => Native.MemberCount;

        /// <summary>
        /// The value of the sample Info.
        /// </summary>
        public DynamicDataInfo Info => Native.Info;

        /// <summary>
        /// Creates a new <see cref="DynamicData"/> instance
        /// with the same data as this one.
        /// </summary>
        public DynamicData Clone()
        {
            // The clone is created from Type with the default property, whatever property this
            // instance was built with; only member data is then copied in. The returned instance
            // is a separate IDisposable that the caller holds.
            var clone = new DynamicData(Type);
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// Copies the contents from the specified <paramref name="source"/>.
        /// </summary>
        /// <param name="source">
        /// The source to copy from.
        /// </param>
        public void CopyFrom(DynamicData source)
        {
            // The copy runs from native sample to native sample after the source is screened by
            // NotNull; Clone depends on this right after building a sample of the same type.
            Native.CopyFrom(NotNull(source).Native);
        }

        /// <summary>
        /// Gets the value of the member with the given name.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the value.
        /// </typeparam>
        /// <param name="memberName">
        /// The name of the member.
        /// </param>
        public T GetValue<T>(string memberName)
        {
            // DynamicDataValue<T>.Instance is a static of the closed generic type, so each T, such
            // as int or bool[], has its own accessor that reads the member from the native sample
            // by name.
            return DynamicDataValue<T>.Instance.GetValue(Native, memberName);
        }

        /// <summary>
        /// Gets the value of the member with the given id.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the value.
        /// </typeparam>
        /// <param name="memberId">
        /// The id of the member.
        /// </param>
        public T GetValue<T>(int memberId)
        {
            // Same per-T dispatch as the name overload, but the member is chosen by id.
            return DynamicDataValue<T>.Instance.GetValue(Native, memberId);
        }

        /// <summary>
        /// Sets the value of the member with the given name and returns
        /// this instance.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the value.
        /// </typeparam>
        /// <param name="memberName">
        /// The name of the member.
        /// </param>
        /// <param name="value">
        /// The value to set.
        /// </param>
        public DynamicData SetValue<T>(string memberName, T value)
        {
            // Returning this lets calls chain, for example data.SetValue("x", 1).SetValue("y",
            // 2.0).
            DynamicDataValue<T>.Instance.SetValue(Native, memberName, value);
            return this;
        }

        /// <summary>
        /// Sets the value of the member with the given id and returns
        /// this instance.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the value.
        /// </typeparam>
        /// <param name="memberId">
        /// The id of the member.
        /// </param>
        /// <param name="value">
        /// The value to set.
        /// </param>
        public DynamicData SetValue<T>(int memberId, T value)
        {
            // Id counterpart of the name setter, also returning this for chaining.
            DynamicDataValue<T>.Instance.SetValue(Native, memberId, value);
            return this;
        }

        /// <summary>
        /// Writes an array or sequence member whose elements are primitives. The element kind picks
        /// the exact array type, and value must already be that type. For an Int32 element kind an
        /// int[] works, while a long[] or a List&lt;int&gt; fails the cast with
        /// InvalidCastException. Char8 and Char16 both take char[]. Enumeration, string and
        /// aggregate elements are refused with a message pointing to LoanValue, and any other kind
        /// is refused as invalid.
        /// </summary>
        private DynamicData SetAnyValues(
            string memberName, object value, TypeKind elementKind)
        {
            switch (elementKind)
            {
                case TypeKind.Boolean:
                    return SetValue(memberName, (bool[])value);
                case TypeKind.Uint8:
                    return SetValue(memberName, (byte[])value);
                case TypeKind.Int16:
                    return SetValue(memberName, (short[])value);
                case TypeKind.Uint16:
                    return SetValue(memberName, (ushort[])value);
                case TypeKind.Int32:
                    return SetValue(memberName, (int[])value);
                case TypeKind.UInt32:
                    return SetValue(memberName, (uint[])value);
                case TypeKind.Int64:
                    return SetValue(memberName, (long[])value);
                case TypeKind.UInt64:
                    return SetValue(memberName, (ulong[])value);
                case TypeKind.Float32:
                    return SetValue(memberName, (float[])value);
                case TypeKind.Float64:
                    return SetValue(memberName, (double[])value);
                case TypeKind.Float128:
                    return SetValue(memberName, (LongDouble[])value);
                case TypeKind.Char8:
                case TypeKind.Char16:
                    return SetValue(memberName, (char[])value);
                case TypeKind.Enumeration:
                case TypeKind.Structure:
                case TypeKind.Union:
                case TypeKind.String:
                case TypeKind.WideString:
                    throw new InvalidOperationException(
                        $"To get the elements of a collection of {elementKind} use {nameof(LoanValue)}");
                case TypeKind.None:
                case TypeKind.Constructed:
                case TypeKind.Annotation:
                case TypeKind.Aggregation:
                case TypeKind.Collection:
                case TypeKind.Primitive:
                case TypeKind.Bitset:
                default:
                    throw new InvalidOperationException(
                        $"Invalid member elementKind: {elementKind}");
            }
        }

        /// <summary>
        /// Id-based twin of the name overload, using the same mapping from element kind to array
        /// type.
        /// </summary>
        private DynamicData SetAnyValues(
            int memberId, object value, TypeKind elementKind)
        {
            switch (elementKind)
            {
                case TypeKind.Boolean:
                    return SetValue(memberId, (bool[])value);
                case TypeKind.Uint8:
                    return SetValue(memberId, (byte[])value);
                case TypeKind.Int16:
                    return SetValue(memberId, (short[])value);
                case TypeKind.Uint16:
                    return SetValue(memberId, (ushort[])value);
                case TypeKind.Int32:
                    return SetValue(memberId, (int[])value);
                case TypeKind.UInt32:
                    return SetValue(memberId, (uint[])value);
                case TypeKind.Int64:
                    return SetValue(memberId, (long[])value);
                case TypeKind.UInt64:
                    return SetValue(memberId, (ulong[])value);
                case TypeKind.Float32:
                    return SetValue(memberId, (float[])value);
                case TypeKind.Float64:
                    return SetValue(memberId, (double[])value);
                case TypeKind.Float128:
                    return SetValue(memberId, (LongDouble[])value);
                case TypeKind.Char8:
                case TypeKind.Char16:
                    return SetValue(memberId, (char[])value);
                case TypeKind.Enumeration:
                case TypeKind.Structure:
                case TypeKind.Union:
                case TypeKind.String:
                case TypeKind.WideString:
                    throw new InvalidOperationException(
                        $"To get the elements of a collection of {elementKind} use {nameof(LoanValue)}");
                case TypeKind.None:
                case TypeKind.Constructed:
                case TypeKind.Annotation:
                case TypeKind.Aggregation:
                case TypeKind.Collection:
                case TypeKind.Primitive:
                case TypeKind.Bitset:
                default:
                    throw new InvalidOperationException(
                        $"Invalid member elementKind: {elementKind}");
            }
        }

        /// <summary>
        /// Reads a primitive-element array or sequence and returns it boxed as object. The array
        /// type follows the element kind exactly as in SetAnyValues, so an Int32 element kind
        /// yields an int[] and Float128 yields LongDouble[]. Enumeration, string and aggregate
        /// elements throw and must be reached through LoanValue.
        /// </summary>
        private object GetAnyValues(string memberName, TypeKind elementKind)
        {
            switch (elementKind)
            {
                case TypeKind.Boolean:
                    return GetValue<bool[]>(memberName);
                case TypeKind.Uint8:
                    return GetValue<byte[]>(memberName);
                case TypeKind.Int16:
                    return GetValue<short[]>(memberName);
                case TypeKind.Uint16:
                    return GetValue<ushort[]>(memberName);
                case TypeKind.Int32:
                    return GetValue<int[]>(memberName);
                case TypeKind.UInt32:
                    return GetValue<uint[]>(memberName);
                case TypeKind.Int64:
                    return GetValue<long[]>(memberName);
                case TypeKind.UInt64:
                    return GetValue<ulong[]>(memberName);
                case TypeKind.Float32:
                    return GetValue<float[]>(memberName);
                case TypeKind.Float64:
                    return GetValue<double[]>(memberName);
                case TypeKind.Float128:
                    return GetValue<LongDouble[]>(memberName);
                case TypeKind.Char8:
                case TypeKind.Char16:
                    return GetValue<char[]>(memberName);
                case TypeKind.Enumeration:
                case TypeKind.Structure:
                case TypeKind.Union:
                case TypeKind.String:
                case TypeKind.WideString:
                    throw new InvalidOperationException(
                        $"To set the elements of a collection of {elementKind} use {nameof(LoanValue)}");
                case TypeKind.None:
                case TypeKind.Constructed:
                case TypeKind.Annotation:
                case TypeKind.Aggregation:
                case TypeKind.Collection:
                case TypeKind.Primitive:
                case TypeKind.Bitset:
                default:
                    throw new InvalidOperationException(
                        $"Invalid member elementKind: {elementKind}");
            }
        }

        /// <summary>
        /// Id-based twin of the name overload, with the same element-kind mapping.
        /// </summary>
        private object GetAnyValues(int memberId, TypeKind elementKind)
        {
            switch (elementKind)
            {
                case TypeKind.Boolean:
                    return GetValue<bool[]>(memberId);
                case TypeKind.Uint8:
                    return GetValue<byte[]>(memberId);
                case TypeKind.Int16:
                    return GetValue<short[]>(memberId);
                case TypeKind.Uint16:
                    return GetValue<ushort[]>(memberId);
                case TypeKind.Int32:
                    return GetValue<int[]>(memberId);
                case TypeKind.UInt32:
                    return GetValue<uint[]>(memberId);
                case TypeKind.Int64:
                    return GetValue<long[]>(memberId);
                case TypeKind.UInt64:
                    return GetValue<ulong[]>(memberId);
                case TypeKind.Float32:
                    return GetValue<float[]>(memberId);
                case TypeKind.Float64:
                    return GetValue<double[]>(memberId);
                case TypeKind.Float128:
                    return GetValue<LongDouble[]>(memberId);
                case TypeKind.Char8:
                case TypeKind.Char16:
                    return GetValue<char[]>(memberId);
                case TypeKind.Enumeration:
                case TypeKind.Structure:
                case TypeKind.Union:
                case TypeKind.String:
                case TypeKind.WideString:
                    throw new InvalidOperationException(
                        $"To set the elements of a collection of {elementKind} use {nameof(LoanValue)}");
                case TypeKind.None:
                case TypeKind.Constructed:
                case TypeKind.Annotation:
                case TypeKind.Aggregation:
                case TypeKind.Collection:
                case TypeKind.Primitive:
                case TypeKind.Bitset:
                default:
                    throw new InvalidOperationException(
                        $"Invalid member kind: {elementKind}");
            }
        }

        /// <summary>
        /// Untyped setter. The member's MemberInfo supplies its kind, and value is converted to the
        /// matching CLR type before the typed SetValue runs. Conversion uses System.Convert, so a
        /// string "42" for an Int32 member becomes 42 and a null value becomes 0 or false. An
        /// out-of-range number, such as 300 for a Uint8 member, raises OverflowException. Returns
        /// this for chaining.
        /// </summary>
        public DynamicData SetAnyValue(string memberName, object value)
        {
            MemberInfo info = GetMemberInfo(memberName);
            TypeKind mKind = info.MemberKind;
            switch (mKind)
            {
                case TypeKind.Boolean:
                    return SetValue(
                        memberName, Convert.ToBoolean(value));
                case TypeKind.Uint8:
                    return SetValue(
                        memberName, Convert.ToByte(value));
                case TypeKind.Int16:
                    return SetValue(
                        memberName, Convert.ToInt16(value));
                case TypeKind.Uint16:
                    return SetValue(
                        memberName, Convert.ToUInt16(value));
                case TypeKind.Int32:
                    return SetValue(
                        memberName, Convert.ToInt32(value));
                case TypeKind.UInt32:
                    return SetValue(
                        memberName, Convert.ToUInt32(value));
                case TypeKind.Int64:
                    return SetValue(
                        memberName, Convert.ToInt64(value));
                case TypeKind.UInt64:
                    return SetValue(
                        memberName, Convert.ToUInt64(value));
                case TypeKind.Float32:
                    // The value is converted through double and then narrowed to float, so any
                    // numeric or string form is accepted; for example, the decimal 0.1 becomes the
                    // double 0.1 and then the nearest float.
                    return SetValue(
                        memberName, (float)Convert.ToDouble(value));
                case TypeKind.Float64:
                    return SetValue(
                        memberName, Convert.ToDouble(value));
                case TypeKind.Float128:
                    // Scalar Float128 members are written from a decimal here and read back as
                    // decimal by GetAnyValue, whereas Float128 collections use LongDouble[].
                    return SetValue(
                        memberName, Convert.ToDecimal(value));
                case TypeKind.Char8:
                case TypeKind.Char16:
                    return SetValue(
                        memberName, Convert.ToChar(value));
                case TypeKind.Enumeration:
                    // A string is taken as an enumerator name. The enumeration type is found by
                    // casting Type to IConstructedType, looking up this member by name and taking
                    // its type, and the matching enumerator's Ordinal is stored. A value of any
                    // other type is stored directly as its Int32 conversion.
                    if (value is string strValue)
                    {
                        EnumType enumType = (EnumType)((IAggregationMember)
                            ((IConstructedType)Type).GetMember(info.MemberName)).Type;
                        EnumMember tag = enumType.GetMember(strValue);
                        // A name that is not in the enumeration raises ArgumentException naming
                        // both. For example, 'BLUE' fails against an enumeration that holds only
                        // RED and GREEN.
                        if (tag == null)
                        {
                            throw new ArgumentException(
                                $"Enumeration {enumType.Name} doesn't contain an " +
                                $"enumerator with name '{strValue}'",
                                nameof(value));
                        }
                        return SetValue(memberName, tag.Ordinal);
                    }
                    else
                    {
                        return SetValue(
                            memberName, Convert.ToInt32(value));
                    }
                case TypeKind.String:
                case TypeKind.WideString:
                    return SetValue(
                        memberName, Convert.ToString(value));
                case TypeKind.Structure:
                case TypeKind.Union:
                    // Structures and unions must be passed as a DynamicData; any other object
                    // fails the cast with InvalidCastException.
                    return SetValue(
                        memberName, (DynamicData)value);
                case TypeKind.Array:
                case TypeKind.Sequence:
                    // Collections go to SetAnyValues with the element kind from MemberInfo, so
                    // value has to be an array of exactly that element type.
                    return SetAnyValues(
                        memberName, value, info.ElementKind);
                case TypeKind.None:
                case TypeKind.Constructed:
                case TypeKind.Annotation:
                case TypeKind.Aggregation:
                case TypeKind.Collection:
                case TypeKind.Primitive:
                case TypeKind.Bitset:
                case TypeKind.Alias:
                default:
                    // Alias, the abstract kinds and any unlisted kind all end here, with the kind
                    // named in the message.
                    throw new InvalidOperationException(
                        $"Invalid member kind: {mKind}");
            }
        }

        /// <summary>
        /// Id-based version of the untyped setter, with the same conversions, exceptions and
        /// chaining as the name overload.
        /// </summary>
        public DynamicData SetAnyValue(int memberId, object value)
        {
            MemberInfo info = GetMemberInfo(memberId);
            TypeKind mKind = info.MemberKind;
            switch (mKind)
            {
                case TypeKind.Boolean:
                    return SetValue(
                        memberId, Convert.ToBoolean(value));
                case TypeKind.Uint8:
                    return SetValue(
                        memberId, Convert.ToByte(value));
                case TypeKind.Int16:
                    return SetValue(
                        memberId, Convert.ToInt16(value));
                case TypeKind.Uint16:
                    return SetValue(
                        memberId, Convert.ToUInt16(value));
                case TypeKind.Int32:
                    return SetValue(
                        memberId, Convert.ToInt32(value));
                case TypeKind.UInt32:
                    return SetValue(
                        memberId, Convert.ToUInt32(value));
                case TypeKind.Int64:
                    return SetValue(
                        memberId, Convert.ToInt64(value));
                case TypeKind.UInt64:
                    return SetValue(
                        memberId, Convert.ToUInt64(value));
                case TypeKind.Float32:
                    return SetValue(
                        memberId, (float)Convert.ToDouble(value));
                case TypeKind.Float64:
                    return SetValue(
                        memberId, Convert.ToDouble(value));
                case TypeKind.Float128:
                    return SetValue(
                        memberId, Convert.ToDecimal(value));
                case TypeKind.Char8:
                case TypeKind.Char16:
                    return SetValue(
                        memberId, Convert.ToChar(value));
                case TypeKind.Enumeration:
                    if (value is string strValue)
                    {
                        // The type is searched by name, so info.MemberName connects the given id
                        // to the GetMember lookup.
                        EnumType enumType = (EnumType)((IAggregationMember)
                            ((IConstructedType)Type).GetMember(info.MemberName)).Type;
                        EnumMember tag = enumType.GetMember(strValue);
                        if (tag == null)
                        {
                            throw new ArgumentException(
                                $"Enumeration {enumType.Name} doesn't contain an " +
                                $"enumerator with name '{strValue}'",
                                nameof(value));
                        }
                        return SetValue(memberId, tag.Ordinal);
                    }
                    else
                    {
                        return SetValue(
                            memberId, Convert.ToInt32(value));
                    }
                case TypeKind.String:
                case TypeKind.WideString:
                    return SetValue(
                        memberId, Convert.ToString(value));
                case TypeKind.Structure:
                case TypeKind.Union:
                    return SetValue(
                        memberId, (DynamicData)value);
                case TypeKind.Array:
                case TypeKind.Sequence:
                    return SetAnyValues(
                        memberId, value, info.ElementKind);
                case TypeKind.None:
                case TypeKind.Constructed:
                case TypeKind.Annotation:
                case TypeKind.Aggregation:
                case TypeKind.Collection:
                case TypeKind.Primitive:
                case TypeKind.Bitset:
                case TypeKind.Alias:
                default:
                    throw new InvalidOperationException(
                        $"Invalid member kind: {mKind}");
            }
        }

        /// <summary>
        /// Untyped getter that mirrors SetAnyValue: MemberInfo picks the CLR type and the value
        /// comes back boxed. Enumerations come back as their int value, not the enumerator name, so
        /// a member set with "RED" reads back as RED's ordinal. Strings, nested DynamicData and
        /// primitive arrays come back as their own types.
        /// </summary>
        public object GetAnyValue(string memberName)
        {
            MemberInfo info = GetMemberInfo(memberName);
            TypeKind mKind = info.MemberKind;
            switch (mKind)
            {
                case TypeKind.Boolean:
                    return GetValue<bool>(memberName);
                case TypeKind.Uint8:
                    return GetValue<byte>(memberName);
                case TypeKind.Int16:
                    return GetValue<short>(memberName);
                case TypeKind.Uint16:
                    return GetValue<ushort>(memberName);
                case TypeKind.Int32:
                    return GetValue<int>(memberName);
                case TypeKind.UInt32:
                    return GetValue<uint>(memberName);
                case TypeKind.Int64:
                    return GetValue<long>(memberName);
                case TypeKind.UInt64:
                    return GetValue<ulong>(memberName);
                case TypeKind.Float32:
                    return GetValue<float>(memberName);
                case TypeKind.Float64:
                    return GetValue<double>(memberName);
                case TypeKind.Float128:
                    return GetValue<decimal>(memberName);
                case TypeKind.Char8:
                case TypeKind.Char16:
                    return GetValue<char>(memberName);
                case TypeKind.Enumeration:
                    return GetValue<int>(memberName);
                case TypeKind.String:
                case TypeKind.WideString:
                    return GetValue<string>(memberName);
                case TypeKind.Structure:
                case TypeKind.Union:
                    // A structure or union member comes back from the typed accessor as a
                    // DynamicData.
                    return GetValue<DynamicData>(memberName);
                case TypeKind.Array:
                case TypeKind.Sequence:
                    // Collections are handed to GetAnyValues, which refuses non-primitive
                    // elements.
                    return GetAnyValues(memberName, info.ElementKind);
                case TypeKind.None:
                case TypeKind.Constructed:
                case TypeKind.Annotation:
                case TypeKind.Aggregation:
                case TypeKind.Collection:
                case TypeKind.Primitive:
                case TypeKind.Bitset:
                case TypeKind.Alias:
                default:
                    throw new InvalidOperationException(
                        $"Invalid member kind: {mKind}");
            }
        }

        /// <summary>
        /// Id-based twin of the name getter, using the same kind-to-type mapping.
        /// </summary>
        public object GetAnyValue(int memberId)
        {
            MemberInfo info = GetMemberInfo(memberId);
            TypeKind mKind = info.MemberKind;
            switch (mKind)
            {
                case TypeKind.Boolean:
                    return GetValue<bool>(memberId);
                case TypeKind.Uint8:
                    return GetValue<byte>(memberId);
                case TypeKind.Int16:
                    return GetValue<short>(memberId);
                case TypeKind.Uint16:
                    return GetValue<ushort>(memberId);
                case TypeKind.Int32:
                    return GetValue<int>(memberId);
                case TypeKind.UInt32:
                    return GetValue<uint>(memberId);
                case TypeKind.Int64:
                    return GetValue<long>(memberId);
                case TypeKind.UInt64:
                    return GetValue<ulong>(memberId);
                case TypeKind.Float32:
                    return GetValue<float>(memberId);
                case TypeKind.Float64:
                    return GetValue<double>(memberId);
                case TypeKind.Float128:
                    return GetValue<decimal>(memberId);
                case TypeKind.Char8:
                case TypeKind.Char16:
                    return GetValue<char>(memberId);
                case TypeKind.Enumeration:
                    return GetValue<int>(memberId);
                case TypeKind.String:
                case TypeKind.WideString:
                    return GetValue<string>(memberId);
                case TypeKind.Structure:
                case TypeKind.Union:
                    return GetValue<DynamicData>(memberId);
                case TypeKind.Array:
                case TypeKind.Sequence:
                    return GetAnyValues(memberId, info.ElementKind);
                case TypeKind.None:
                case TypeKind.Constructed:
                case TypeKind.Annotation:
                case TypeKind.Aggregation:
                case TypeKind.Collection:
                case TypeKind.Primitive:
                case TypeKind.Bitset:
                case TypeKind.Alias:
                default:
                    throw new InvalidOperationException(
                        $"Invalid member kind: {mKind}");
            }
        }

        /// <summary>
        /// Valid only on a union sample; the check uses TypeKind, so the full type description is
        /// not fetched. The result is the MemberId of the member at index 0 as reported by
        /// GetMemberInfoByIndex, unlike GetDiscriminator, which asks the native layer directly.
        /// </summary>
        public int GetDiscriminatorValue()
        {
            if (TypeKind != TypeKind.Union)
            {
                throw new InvalidOperationException(
                    "this data sample is not a union");
            }

            return GetMemberInfoByIndex(0).MemberId;
        }

        /// <summary>
        /// Binds the named member natively, passing id 0 because the name selects it, and wraps the
        /// bound sample in a new DynamicData. LoanedDynamicData pairs that wrapper with this owning
        /// instance. This is the route the collection helpers point to for enumeration, string and
        /// aggregate elements.
        /// </summary>
        public LoanedDynamicData LoanValue(string memberName)
        {
            var loanedValue = new LoanedDynamicData(
                this,
                new DynamicData(Native.BindComplexMember(memberName, 0)));
            return loanedValue;
        }

        /// <summary>
        /// Same binding, selected by id with a null name.
        /// </summary>
        public LoanedDynamicData LoanValue(int memberId)
        {
            var loanedValue = new LoanedDynamicData(
                this,
                new DynamicData(Native.BindComplexMember(null, memberId)));
            return loanedValue;
        }

        public void ClearAllMembers()
        {
            Native.ClearAllMembers();
        }

        /// <summary>
        /// Name overloads of the clear and exists methods screen the name with NotNull, while their
        /// id overloads pass the id straight to the native layer.
        /// </summary>
        public void ClearMember(string memberName)
        {
            Native.ClearMember(NotNull(memberName));
        }

        public void ClearMember(int memberId)
        {
            Native.ClearMember(memberId);
        }

        public void ClearOptionalMember(string memberName)
        {
            Native.ClearOptionalMember(NotNull(memberName));
        }

        public void ClearOptionalMember(int memberId)
        {
            Native.ClearOptionalMember(memberId);
        }

        /// <summary>
        /// MemberExists asks about this sample, and MemberExistsInType asks about its type; the
        /// native layer answers both.
        /// </summary>
        public bool MemberExists(string memberName)
        {
            return Native.MemberExists(NotNull(memberName));
        }

        public bool MemberExists(int memberId)
        {
            return Native.MemberExists(memberId);
        }

        public bool MemberExistsInType(string memberName)
        {
            return Native.MemberExistsInType(NotNull(memberName));
        }

        public bool MemberExistsInType(int memberId)
        {
            return Native.MemberExistsInType(memberId);
        }

        /// <summary>
        /// Uses the same selection convention as elsewhere: a name with id 0, or a null name with
        /// an id.
        /// </summary>
        public bool IsMemberKey(string memberName)
        {
            return Native.IsMemberKey(memberName, 0);
        }

        public bool IsMemberKey(int memberId)
        {
            return Native.IsMemberKey(null, memberId);
        }

        public DynamicType GetMemberType(string memberName)
        {
            // The native type handle is turned into a DynamicType through DynamicType.FromNative
            // rather than a constructor.
            var nativeType = Native.GetMemberType(NotNull(memberName), 0);
            return DynamicType.FromNative(nativeType);
        }

        public DynamicType GetMemberType(int memberId)
        {
            var nativeType = Native.GetMemberType(null, memberId);
            return DynamicType.FromNative(nativeType);
        }

        /// <summary>
        /// SetAnyValue and GetAnyValue switch on this result: its MemberKind, ElementKind and
        /// MemberName drive their dispatch.
        /// </summary>
        public MemberInfo GetMemberInfo(string memberName)
        {
            return Native.GetMemberInfo(NotNull(memberName), 0);
        }

        public MemberInfo GetMemberInfo(int memberId)
        {
            return Native.GetMemberInfo(null, memberId);
        }

        /// <summary>
        /// Positional lookup; GetDiscriminatorValue calls it with index 0.
        /// </summary>
        public MemberInfo GetMemberInfoByIndex(uint index)
        {
            return Native.GetMemberInfoByIndex(index);
        }

        /// <summary>
        /// The native layer reads the union discriminator here, and SetDiscriminator writes it.
        /// </summary>
        public int GetDiscriminator()
        {
            return Native.GetDiscriminator();
        }

        public void SetDiscriminator(int discriminator)
        {
            Native.SetDiscriminator(discriminator);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // The flag makes Dispose idempotent, because a second call skips Native.Dispose. It is
            // set only after the native release returns, so if that call throws, the instance
            // still reports itself as not disposed.
            if (!Disposed)
            {
                Native.Dispose();
                Disposed = true;
            }
        }

        public byte[] ToCdrBuffer()
        {
            // Serializes the sample into a newly allocated array in CDR, the OMG wire encoding.
            return Native.ToCdrBuffer();
        }

        public int ToCdrBuffer(byte[] buffer)
        {
            // Writes into a buffer supplied by the caller and passes back the native call's int
            // result.
            return Native.ToCdrBuffer(buffer);
        }

        public void FromCdrBuffer(byte[] buffer)
        {
            // Loads the sample's members from a CDR buffer through the native layer.
            Native.FromCdrBuffer(buffer);
        }

        /// <summary>
        /// One shared default format serves every parameterless ToString call, so no new property
        /// is created per call.
        /// </summary>
        private static readonly PrintFormatProperty defaultPrintFormat =
            new PrintFormatProperty();

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Hashing goes through the native wrapper, the same object that Equals uses for its
            // content comparison.
            return Native.GetHashCode();
        }

        public string ToString(PrintFormatProperty format)
        {
            return Native.ToString(NotNull(format));
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Prints with the shared default format; ToString(format) lets callers choose another.
            return Native.ToString(defaultPrintFormat);
        }

        public void FromString(
            string str,
            PrintFormatKind formatKind = PrintFormatKind.Json)
        {
            // Parses str into this sample; the format is JSON unless another PrintFormatKind is
            // passed.
            Native.FromString(str, formatKind);
        }

        /// <inheritdoc/>
        public override bool Equals(object other)
        {
            // The as-cast turns an argument that is not a DynamicData into null, which the typed
            // Equals reports as unequal.
            return Equals(other as DynamicData);
        }

        /// <inheritdoc/>
        public bool Equals(DynamicData other)
        {
            // DynamicData does not overload ==, so this is a reference null check. Passing the
            // same reference returns true before the native content comparison runs.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Native.Equals(other.Native);
        }
    }
}
