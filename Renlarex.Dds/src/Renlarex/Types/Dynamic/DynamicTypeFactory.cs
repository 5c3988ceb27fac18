// Missing piece of the vendored DDS library: the factory of dynamic types. It hands out the
// primitive types and creates strings, collections, aliases and, through builders, structures,
// enumerations and unions, each backed by a native type code.
using System;
using System.Collections.Generic;
using Renlarex.Dds.NativeInterface;

namespace Renlarex.Types.Dynamic
{
    public class DynamicTypeFactory : Omg.Types.Dynamic.IDynamicTypeFactory, IDisposable
    {
        /// <summary>The process-wide factory of the public API.</summary>
        public static DynamicTypeFactory Instance { get; } = new DynamicTypeFactory();

        /// <summary>
        /// Stands for the 16-bit wide character in GetPrimitiveType, since .NET char is the
        /// 8-bit IDL char here.
        /// </summary>
        public struct WideCharType
        {
        }

        internal DynamicTypeFactory()
        {
        }

        /// <summary>
        /// When true, created types share the type codes of their members instead of copying
        /// them; the monotonic factory keeps them alive until it is disposed.
        /// </summary>
        private protected virtual bool SharedTypeCodes => false;

        public bool Disposed { get; private set; }

        /// <summary>The primitive type for T (for example int, double, bool or WideCharType).</summary>
        public PrimitiveType<T> GetPrimitiveType<T>()
        {
            var codes = NativePrimitiveTypeCode.Instance as INativePrimitiveTypeCode<T>;
            if (codes == null)
            {
                throw new ArgumentException($"'{typeof(T)}' is not a primitive type", nameof(T));
            }
            return new PrimitiveType<T>(codes.GetPrimitiveTypeCode());
        }

        public StringType CreateString(uint bounds = StringType.Unbounded)
        {
            return Keep(new StringType(bounds));
        }

        public StringType CreateString(int bounds)
        {
            return CreateString((uint)bounds);
        }

        public WideStringType CreateWideString(uint bounds = WideStringType.Unbounded)
        {
            return Keep(new WideStringType(bounds));
        }

        public SequenceType CreateSequence(DynamicType elementType, uint bounds = SequenceType.Unbounded)
        {
            return Keep(new SequenceType(elementType, bounds, SharedTypeCodes));
        }

        public ArrayType CreateArray(DynamicType elementType, params uint[] dimensions)
        {
            return Keep(new ArrayType(elementType, dimensions, SharedTypeCodes));
        }

        public ArrayType CreateArray(DynamicType elementType, IEnumerable<uint> dimensions)
        {
            return Keep(new ArrayType(elementType, dimensions, SharedTypeCodes));
        }

        public AliasType CreateAlias(string name, DynamicType relatedType, bool isExternal = false)
        {
            return Keep(new AliasType(name, relatedType, isExternal, SharedTypeCodes));
        }

        public StructBuilder BuildStruct() => new StructBuilder(this);

        public StructBuilder BuildStruct(StructType type) => new StructBuilder(this, type);

        public EnumBuilder BuildEnum() => new EnumBuilder(this);

        public UnionBuilder BuildUnion() => new UnionBuilder(this);

        public UnionBuilder BuildUnion(UnionType type) => new UnionBuilder(this, type);

        internal StructType CreateStruct(StructBuilder builder)
        {
            return Keep(new StructType(builder, SharedTypeCodes));
        }

        internal EnumType CreateEnum(EnumBuilder builder)
        {
            return Keep(new EnumType(builder, SharedTypeCodes));
        }

        internal UnionType CreateUnion(UnionBuilder builder)
        {
            return Keep(new UnionType(builder, SharedTypeCodes));
        }

        /// <summary>Lets a factory keep the types it created; this one keeps none.</summary>
        private protected virtual T Keep<T>(T type) where T : DynamicType => type;

        public void Dispose()
        {
            if (Disposed)
            {
                return;
            }
            Dispose(true);
            Disposed = true;
        }

        private protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// The factory used by generated type support: created types share their members' type codes
    /// and stay alive until the factory is disposed, so generated types can refer to each other.
    /// </summary>
    internal sealed class MonotonicDynamicTypeFactory : DynamicTypeFactory
    {
        private readonly List<DynamicType> createdTypes = new List<DynamicType>();

        private protected override bool SharedTypeCodes => true;

        private protected override T Keep<T>(T type)
        {
            lock (createdTypes)
            {
                createdTypes.Add(type);
            }
            return type;
        }

        private protected override void Dispose(bool disposing)
        {
            lock (createdTypes)
            {
                // Released in reverse order, so a type goes before the types it refers to.
                for (int i = createdTypes.Count - 1; i >= 0; i--)
                {
                    createdTypes[i].Dispose();
                }
                createdTypes.Clear();
            }
        }
    }
}
