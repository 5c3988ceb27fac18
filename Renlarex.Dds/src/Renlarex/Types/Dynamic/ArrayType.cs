using Renlarex.Dds.NativeInterface;
using System;
using System.Collections.Generic;
using Omg.Types.Dynamic;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Represents a Dynamic Data array type.
    /// </summary>
    public class ArrayType : DynamicType, IArrayType
    {
        #region Constructors

        /// <summary>
        /// The dimensions give the size of each array dimension; for example dimensions 3 and 4
        /// give a TotalElementCount of 12.
        /// </summary>
        internal ArrayType(
            DynamicType elementType,
            IEnumerable<uint> dimensions,
            bool sharedTypeCode = false)
            : base(NativeTypeCode.CreateArrayTypeCode(
                elementType.Native,
                dimensions,
                sharedTypeCode))
        {
        }

        internal ArrayType(NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }

        #endregion

        /// <summary>
        /// Returns the dimensions of a multi-dimensional array.
        /// </summary>
        /// <remarks>
        /// For a single dimensional array, this should return the same value as
        /// <see cref="ICollectionType.ElementCount"/>.
        /// </remarks>
        /// <exception cref="IndexOutOfRangeException">If the index is invalid.</exception>
        /// <exception cref="IllegalOperationException">If the <see cref="IDynamicType"/> does not
        /// support dimensions.</exception>
        public uint GetDimension(uint index)
        {
            // The index must be below DimensionCount.
            return this.Native.GetArrayDimension(index);
        }

        /// <summary>
        /// Property returning if this array type contains multiple dimensions or if it's a single
        /// dimension.
        /// </summary>
        public uint DimensionCount => this.Native.ArrayDimensionCount;

        /// <summary>
        /// Computed field equal to the total number of elements in the array, including
        /// multi-dimensional arrays.
        /// </summary>
        /// <remarks>
        /// In the case of single-dimension arrays, <see cref="IArrayType.TotalElementCount"/> has
        /// the same value of <see cref="ICollectionType.ElementCount"/>.
        /// </remarks>
        public uint TotalElementCount => this.Native.TotalElementCount;

        /// <summary>
        /// The element type of the array as stored in the native type code.
        /// </summary>
        public IDynamicType ContentType => this.Native.ContentType;
    }
}
