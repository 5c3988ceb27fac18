using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using System;
using System.Collections.Concurrent;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public sealed class TypeSupportFactory : IDisposable
    {
        /// <summary>
        /// Holds every access-info object and type support this factory hands out, so they are
        /// disposed together with the factory.
        /// </summary>
        private readonly ConcurrentBag<IDisposable> disposableElements = new ConcurrentBag<IDisposable>();

        /// <summary>Used to create a StructType from XTypes type information.</summary>
        /// <param name="builder">
        /// The builder. Its Create method will be called, but members will not be added.
        /// </param>
        /// <returns>The created type.</returns>
        /// <typeparam name="T">The .NET struct type.</typeparam>
        public StructType CreateTypeWithAccessInfo<T>(StructBuilder builder)
            where T : unmanaged
        {
            // Only the empty type is created here; members are added later through
            // SetStructMembers, which refuses to run on a type that already has members.
            StructType t = builder.Create();
            var info = GetTypeAccessInfo<T>();

            // The access info is a per-T shared instance, so every type created for the same T
            // points at the same native access info.
            t.Native.SetSampleAccessInfo(info.SampleAccessInfo.Ptr);

            return t;
        }

        /// <summary>Sets the members of a struct type.</summary>
        /// <param name="type">The type.</param>
        /// <param name="members">The members to add to this type.</param>
        public void SetStructMembers(StructType type, StructMember[] members)
        {
            // Members may be set only once; a second call would duplicate members, so any type
            // that already has members is rejected.
            if (type.MemberCount != 0)
            {
                throw new InvalidOperationException(
                    $"Cannot set members for type {type.Name} because it already has members");
            }

            foreach (var member in members)
            {
                type.Native.AddMember(member);
            }
        }

        /// <summary>Used to create a UnionType from XTypes type information.</summary>
        /// <param name="builder">
        /// The builder. Its Create method will be called, but members and discriminator will not be
        /// added.
        /// </param>
        /// <returns>The created type.</returns>
        /// <typeparam name="T">The .NET struct type.</typeparam>
        public UnionType CreateTypeWithAccessInfo<T>(UnionBuilder builder)
            where T : unmanaged
        {
            UnionType t = builder.Create();
            var info = GetTypeAccessInfo<T>();

            t.Native.SetSampleAccessInfo(info.SampleAccessInfo.Ptr);

            return t;
        }

        /// <summary>
        /// Used to create an AliasType from XTypes type information.  Aliases are not serialized
        /// into CDR and will not be represented in generated native type code.
        /// </summary>
        /// <param name="typeFactory">The factory to create the type with.</param>
        /// <param name="name">The name of the alias type to create.</param>
        /// <param name="relatedType">The type that this alias is based on.</param>
        /// <param name="isExternal">
        /// Whether or not this alias represents an external type that is system provided.
        /// </param>
        /// <returns>The created type.</returns>
        /// <typeparam name="T">The .NET struct type.</typeparam>
        public AliasType CreateAliasWithAccessInfo<T>(
            DynamicTypeFactory typeFactory,
            string name,
            DynamicType relatedType,
            bool isExternal = false)
            where T : unmanaged
        {
            AliasType t = typeFactory.CreateAlias(name, relatedType, isExternal);
            var info = GetTypeAccessInfo<T>();

            t.Native.SetSampleAccessInfo(info.SampleAccessInfo.Ptr);

            return t;
        }

        /// <summary>
        /// Used to create a SequenceType from XTypes type information.  When using
        /// this sequences are treated as value types and assigning one to another
        /// or passing it to a method will result in a full copy of the sequence being
        /// performed.
        /// </summary>
        /// <param name="typeFactory">The factory to create the type with.</param>
        /// <param name="elementType">The element type the sequence holds.</param>
        /// <param name="bounds">
        /// The maximum size of the sequence.  Defaults to 2147483647, indicating an
        /// unbounded sequence.
        /// </param>
        /// <returns>The created type.</returns>
        public SequenceType CreateSequenceWithAccessInfo(
            DynamicTypeFactory typeFactory,
            DynamicType elementType,
            uint bounds = 2147483647u)
        {
            // With the default bounds of 2147483647 the sequence is unbounded, and sample size
            // queries on types containing it can reach the unbounded threshold.
            SequenceType t = typeFactory.CreateSequence(elementType, bounds);
            t.Native.SetSequenceSampleAccessInfo();
            return t;
        }

        /// <summary>Sets the members of a union type.</summary>
        /// <param name="type">The type.</param>
        /// <param name="members">The members to add to this type.</param>
        public void SetUnionMembers(UnionType type, UnionMember[] members)
        {
            if (type.MemberCount != 0)
            {
                throw new InvalidOperationException(
                    $"Cannot set members for type {type.Name} because it already has members");
            }

            foreach (var member in members)
            {
                type.Native.AddMember(member);
            }
        }

        /// <summary>Used to create an array of the given dimension and element type.</summary>
        /// <param name="elementType">The type of elements in the array.</param>
        /// <param name="dimension">The length of this dimension.</param>
        /// <returns>The created array type.</returns>
        public ArrayType CreateArrayWithAccessInfo<T>(
            DynamicTypeFactory typeFactory,
            DynamicType elementType,
            uint dimension)
            where T : unmanaged
        {
            ArrayType t = typeFactory.CreateArray(elementType, dimension);
            // A single shared array access info serves every array type; it is added to the bag on
            // each call, so the bag can hold the same instance more than once.
            var info = ArrayAccessInfo.Instance;
            disposableElements.Add(info);

            t.Native.SetExternalArrayAccessInfo(info.SampleAccessInfo.Ptr);

            return t;
        }

        /// <summary>Used to create an array of the given dimension and element type.</summary>
        /// <param name="elementType">The type of elements in the array.</param>
        /// <param name="dimensions">
        /// The length of each dimension. The 0th element is the innermost dimension.
        /// </param>
        /// <returns>The created array type.</returns>
        public ArrayType CreateArrayWithAccessInfo<T>(DynamicTypeFactory typeFactory, DynamicType elementType, uint[] dimensions)
            where T : unmanaged
        {
            ArrayType t = typeFactory.CreateArray(elementType, dimensions);
            var info = ArrayAccessInfo.Instance;
            disposableElements.Add(info);

            t.Native.SetExternalArrayAccessInfo(info.SampleAccessInfo.Ptr);

            return t;
        }

        private TypeAccessInfo<T> GetTypeAccessInfo<T>()
            where T : unmanaged
        {
            // The bag can hold the same shared instance many times, so Dispose runs on it
            // repeatedly; that instance must tolerate repeated disposal.
            disposableElements.Add(TypeAccessInfo<T>.Instance);
            return TypeAccessInfo<T>.Instance;
        }

        public TSupport CreateTypeSupport<TSupport, T>()
            where TSupport : TypeSupport<T>, new()
        {
            TSupport support = new TSupport();
            disposableElements.Add(support);
            return support;
        }

        public void Dispose()
        {
            // The flag is set only after every element is disposed, so if one Dispose call throws,
            // a later call retries the whole set.
            if (!Disposed)
            {
                foreach (IDisposable element in disposableElements)
                {
                    element.Dispose();
                }
                Disposed = true;
            }
        }

        public bool Disposed { get; private set; }

        /// <summary>
        /// An internal constructor means only this assembly can create factories, so the lifetime
        /// of the shared access info is controlled from here.
        /// </summary>
        internal TypeSupportFactory() { }
    }
}
