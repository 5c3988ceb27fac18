// Missing pieces of the vendored DDS library: the primitive, string and sequence types, in the
// style of ArrayType and WideStringType.
using Omg.Types.Dynamic;
using Renlarex.Dds.NativeInterface;

namespace Renlarex.Types.Dynamic
{
    /// <summary>A primitive type; T is the .NET type of its values.</summary>
    public class PrimitiveType<T> : DynamicType
    {
        internal PrimitiveType(NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }
    }

    /// <summary>A string of 8-bit characters with an upper bound on its length.</summary>
    public class StringType : DynamicType, IStringType
    {
        public const int Unbounded = int.MaxValue;

        internal StringType(uint bounds = Unbounded)
            : base(NativeTypeCode.CreateStringTypeCode(bounds))
        {
        }

        internal StringType(NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }

        public uint Bounds => Native.Bounds;

        public IDynamicType ContentType => DynamicTypeFactory.Instance.GetPrimitiveType<char>();
    }

    /// <summary>A sequence of elements of one type with an upper bound on its length.</summary>
    public class SequenceType : DynamicType, ICollectionType
    {
        public const int Unbounded = int.MaxValue;

        internal SequenceType(DynamicType elementType, uint bounds, bool sharedTypeCode = false)
            : base(NativeTypeCode.CreateSequenceTypeCode(elementType.Native, bounds, sharedTypeCode))
        {
        }

        internal SequenceType(NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }

        public uint Bounds => Native.Bounds;

        public IDynamicType ContentType => Native.ContentType;
    }
}
