/*
 * Wraps a native type-code handle as a .NET type object and turns raw handles into the matching
 * subclass by switching on the native kind. Name, Kind, ToString and equality all read through the
 * shared Native wrapper, which Dispose releases. FindRecursive walks a type graph depth-first
 * through aliases, collection contents, struct parents and members, and stops as soon as a
 * predicate matches. Handles on the current path are tracked so that cyclic type graphs end the
 * search instead of recursing forever.
 */
using System;
using System.Collections.Generic;
using Omg.Types.Dynamic;
using Renlarex.Dds.NativeInterface;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Represents the DynamicType interface in Connext.
    /// </summary>
    public class DynamicType : IDynamicType, IDisposable, IEquatable<DynamicType>
    {
        /// <summary>
        /// Native type-code wrapper set once by the constructor and shared by every member of this
        /// class; disposing this object disposes it.
        /// </summary>
        internal NativeTypeCode Native
        {
            get;
        }

        /// <inheritdoc/>
        public string Name
        {
            get
            {
                // Structs, unions, enums and other constructed types, as well as aliases, report
                // their native name, while every other kind falls back to ToString.
                return this switch
                {
                    IConstructedType _ => Native.Name,
                    AliasType _ => Native.Name,
                    _ => ToString()
                };
            }
        }

        /// <inheritdoc/>
        public TypeKind Kind => Native.Kind;

        /// <summary>
        /// Subclasses are created by FromNative rather than directly, so each wrapper's runtime
        /// type matches the kind of its handle.
        /// </summary>
        private protected DynamicType(NativeTypeCode native)
        {
            Native = native;
        }

        /// <summary>
        /// Create a .NET type representation from a native type code representation.
        /// </summary>
        /// <param name="typeCode">Native type code representation.</param>
        /// <returns>A .NET type code representation.</returns>
        internal static DynamicType FromNative(IntPtr typeCode)
        {
            // A zero handle means there is no type, so callers get null instead of a wrapper
            // around an empty handle.
            if (typeCode == IntPtr.Zero)
            {
                return null;
            }
            return DynamicType.FromNative(new NativeTypeCode(typeCode));
        }

        internal static DynamicType FromNative(NativeTypeCode nativeTypeCode)
        {
            // The native kind picks the subclass, and for primitives it also picks the .NET
            // element type, so Char16 maps to WideCharType and Float128 maps to LongDouble.
            switch (nativeTypeCode.Kind)
            {
                case TypeKind.Uint8:
                    return new PrimitiveType<byte>(nativeTypeCode);
                case TypeKind.Int16:
                    return new PrimitiveType<short>(nativeTypeCode);
                case TypeKind.Uint16:
                    return new PrimitiveType<ushort>(nativeTypeCode);
                case TypeKind.Int32:
                    return new PrimitiveType<int>(nativeTypeCode);
                case TypeKind.UInt32:
                    return new PrimitiveType<uint>(nativeTypeCode);
                case TypeKind.Float32:
                    return new PrimitiveType<float>(nativeTypeCode);
                case TypeKind.Float64:
                    return new PrimitiveType<double>(nativeTypeCode);
                case TypeKind.Boolean:
                    return new PrimitiveType<bool>(nativeTypeCode);
                case TypeKind.Char8:
                    return new PrimitiveType<char>(nativeTypeCode);
                case TypeKind.Int64:
                    return new PrimitiveType<long>(nativeTypeCode);
                case TypeKind.UInt64:
                    return new PrimitiveType<ulong>(nativeTypeCode);
                case TypeKind.Float128:
                    return new PrimitiveType<LongDouble>(nativeTypeCode);
                case TypeKind.Char16:
                    return new PrimitiveType<DynamicTypeFactory.WideCharType>(nativeTypeCode);
                case TypeKind.Array:
                    return new ArrayType(nativeTypeCode);
                case TypeKind.Sequence:
                    return new SequenceType(nativeTypeCode);
                case TypeKind.String:
                    return new StringType(nativeTypeCode);
                case TypeKind.WideString:
                    return new WideStringType(nativeTypeCode);
                case TypeKind.Structure:
                    return new StructType(nativeTypeCode);
                case TypeKind.Union:
                    return new UnionType(nativeTypeCode);
                case TypeKind.Enumeration:
                    return new EnumType(nativeTypeCode);
                case TypeKind.Alias:
                    return new AliasType(nativeTypeCode);
                default:
                    // Any kind that is not listed above is rejected here, and the message includes
                    // the kind.
                    throw new ArgumentException($"Invalid type kind in native type: {nativeTypeCode.Kind}");
            }
        }

        internal static DynamicType CreateFromBuiltinTopicData(IntPtr typeCode, IntPtr typeObject)
        {
            NativeTypeCode nativeTypeCode = NativeTypeCode.CreateFromBuiltinTopicData(typeCode, typeObject);
            // If the native helper could not build a type code from the builtin topic data, the
            // result is null and FromNative is not called.
            if (nativeTypeCode != null)
            {
                return FromNative(nativeTypeCode);
            }
            return null;
        }

        public override bool Equals(object other) => Equals(other as DynamicType);

        /// <summary>
        /// The hash is built from the name and the kind, so two types with the same name and kind
        /// fall into the same bucket.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Name, Kind);

        /// <summary>
        /// Returns true if the predicate holds for this type or for any type reachable from it. A
        /// null set is replaced with a new one, so outside callers may pass null.
        /// </summary>
        internal static bool FindRecursive(DynamicType type, HashSet<IntPtr> typeList, Predicate<IDynamicType> predicate)
        {
            if (typeList == null)
            {
                typeList = new HashSet<IntPtr>();
            }
            // The set holds only the handles on the current recursion path. Meeting one of them
            // again means a cycle, for example struct A with a member of type B whose member is of
            // type A, and that branch returns false.
            if (typeList.Contains(type.Native.Handle.Ptr))
            {
                return false;
            }
            // The handle is added before the predicate and the children are checked, so any
            // recursion below this point sees it as part of the path.
            typeList.Add(type.Native.Handle.Ptr);
            if (predicate(type))
            {
                return true;
            }
            if (type is AliasType)
            {
                AliasType aliasType = (AliasType)type;
                if (FindRecursive((DynamicType)aliasType.RelatedType, typeList, predicate))
                {
                    return true;
                }
            }
            else
            {
                // Strings and wide strings are left out of collection descent, so only arrays and
                // sequences descend into their content type.
                if (type.Kind != TypeKind.String
                    && type.Kind != TypeKind.WideString
                    && type is ICollectionType)
                {
                    ICollectionType collectionType = (ICollectionType)type;
                    if (FindRecursive((DynamicType)collectionType.ContentType, typeList, predicate))
                    {
                        return true;
                    }
                }
                else if (type.Kind != TypeKind.Enumeration
                    && type is IConstructedType)
                {
                    IConstructedType constructedType = (IConstructedType)type;
                    // The base struct is searched before this struct's own members.
                    if (constructedType is IStructType && ((IStructType)constructedType).Parent != null)
                    {
                        if (FindRecursive((DynamicType)((IStructType)constructedType).Parent, typeList, predicate))
                        {
                            return true;
                        }
                    }
                    foreach (IMember constructedTypeMember in constructedType.Members)
                    {
                        if (FindRecursive((DynamicType)((IAggregationMember)constructedTypeMember).Type, typeList, predicate))
                        {
                            return true;
                        }
                    }
                }
            }
            // The handle is removed only on a miss, so a type reached again through a different
            // branch is searched again. A hit leaves the set as it is, because the search stops
            // there.
            typeList.Remove(type.Native.Handle.Ptr);
            return false;
        }

        public override string ToString()
        {
            return Native.ToStringImpl();
        }

        public bool Equals(DynamicType other)
        {
            if (other == null)
            {
                return false;
            }
            // This is a reference check, since the class defines no == operator. Distinct wrappers
            // are then compared by their native type codes.
            if (this == other)
            {
                return true;
            }
            return Native.EqualsImpl(other.Native);
        }

        /// <summary>
        /// Guards against releasing the native handle more than once when Dispose is called again.
        /// </summary>
        private bool disposedValue = false;

        private protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // The native wrapper is released only on an explicit Dispose call, not when
                // disposing is false.
                if (disposing)
                {
                    Native.Dispose();
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
