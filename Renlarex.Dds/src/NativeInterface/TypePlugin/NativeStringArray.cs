using System;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;
using System.Runtime.CompilerServices;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Flat native array of string pointers, one per element across all dimensions; a zero pointer
    /// means unallocated.
    /// </summary>
    public struct NativeStringArray
    {
        /// <summary>
        /// Native data
        /// </summary>
#pragma warning disable 0169, 0649
        private IntPtr data;
#pragma warning restore 0169, 0649

        internal bool IsSet => data != IntPtr.Zero;

        public void Initialize(uint dimension, uint maxStrLen, bool allocateMemory)
        {
            if (allocateMemory)
            {
                unsafe
                {
                    data = GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc((int)dimension * Unsafe.SizeOf<NativeString>());
                    // The extra 1 in each buffer leaves room for the terminator, e.g. maxStrLen 8
                    // gives 9 characters.
                    GlobalFunctions.RENLAREXCdrType_initStringArray(data,
                                                   dimension,
                                                   maxStrLen + 1,
                                                   RENLAREXCdrPrimitiveType.RENLAREX_CDR_CHAR_TYPE);
                }
            }
            else
            {
                unsafe
                {
                    var pData = (NativeString*)data;
                    // Reuse path: every existing element is reset to an empty string without
                    // reallocating.
                    for (var i = 0; i < dimension; ++i)
                    {
                        pData[i].ToNative("", (int)maxStrLen);
                    }
                }
            }
        }

        public void Destroy(uint dimension)
        {
            if (data != IntPtr.Zero)
            {
                // The element strings are finalized before the array block itself is freed.
                GlobalFunctions.RENLAREXCdrType_finalizeStringArray(data, dimension, RENLAREXCdrPrimitiveType.RENLAREX_CDR_CHAR_TYPE);
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(data);
                data = IntPtr.Zero;
            }
        }

        public void ToNative(Array elements, int dimension, int maxStrLen)
        {
            unsafe
            {
                var pData = (NativeString*)data;
                var i = 0;
                // Walks the array in enumeration order, which for multidimensional arrays is
                // row-major and matches the flat native layout.
                foreach (string item in elements)
                {
                    // Elements beyond dimension are ignored rather than written past the native
                    // block.
                    if (i >= dimension)
                    {
                        return;
                    }
                    if (!pData[i].IsSet)
                    {
                        // validate string length - must be done here as this sequence can also be part of a MemberwiseSerializable type
                        // (i.e. when the sequence is fixed size in which case we cannot validate in CheckBounds at the top level annot-type)
                        // also it must be done before and explicit call to .Initialize
                        if (item.Length > maxStrLen)
                        {
                            throw new InvalidOperationException($"serialization failure: string length exceeds maximum ({maxStrLen})");
                        }
                        // A lazily allocated element is sized to the maximum length, so a later
                        // longer item still fits; an unbounded one is sized to this item, since
                        // ToNative reallocates it.
                        pData[i].Initialize(maxStrLen == Int32.MaxValue ? item.Length : maxStrLen, true);
                    }
                    pData[i].ToNative(item, maxStrLen);
                    ++i;
                }
            }
        }

        public void FromNative(string[] elements, int dimension)
        {
            unsafe
            {
                var pData = (NativeString*)data;
                for (var i = 0; i < dimension; ++i)
                {
                    elements[i] = pData[i].FromNative();
                }
            }
        }

        public void FromNative(Array multiDimArray, int dimension)
        {
            unsafe
            {
                var pData = (NativeString*)data;
                // This array is used to keep track of the index for multidimensional arrays
                int[] iterator = new int[multiDimArray.Rank];
                // Multipliers turn flat index i into per-rank indices, e.g. for a 2x3 array index
                // 4 becomes [1,1].
                int[] rankMultipliers = NativeArrayHelper.GetRankMultipliers(multiDimArray);

                for (var i = 0; i < dimension; ++i)
                {
                    // Get the index for each dimension from the flat index
                    // Assign that value to the multidimensional array;
                    NativeArrayHelper.GetIndicesForFlatIndex(iterator, i, rankMultipliers);
                    multiDimArray.SetValue(pData[i].FromNative(), iterator);
                }
            }
        }
    }
}
