/*
 * Marshals fixed-size arrays between managed memory and blocks on the native heap. Each array is
 * one flat, row-major block reached through a single pointer, and a zero pointer means the array
 * is absent. NativeUnmanagedArray owns the raw block and does the byte copies. The optional
 * wrappers add presence: they allocate on the first non-null write, free on a null write, and
 * build fresh managed arrays on read. Chars are stored as one byte each, and NativeArrayHelper
 * maps flat positions to multi-dimensional indices so rectangular arrays are walked in the same
 * order as the native block.
 */
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Owns one native block holding elements back to back; the struct stores no element count, so
    /// callers supply it on every call.
    /// </summary>
    public struct NativeUnmanagedArray
    {
        /// <summary>
        /// Native heap pointer; zero means no block has been allocated or that it has been freed.
        /// </summary>
        private System.IntPtr data;
        private static int ElementSize<T>()
        {
            return System.Runtime.CompilerServices.Unsafe.SizeOf<T>();
        }
        internal bool IsSet => data != System.IntPtr.Zero;
        /// <summary>
        /// With allocateMemory the block is sized as dimension times the element size, so 10 ints
        /// take 40 bytes. Without it, the block already pointed to by data is zero-filled over the
        /// same byte count instead of being replaced.
        /// </summary>
        public unsafe void Initialize<T>(int dimension, bool allocateMemory) where T : unmanaged
        {
            if (allocateMemory)
            {
                data = GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(dimension * ElementSize<T>());
            }
            else
            {
                System.Runtime.CompilerServices.Unsafe.InitBlock((void*)data, 0, (uint)(dimension * ElementSize<T>()));
            }
        }
        /// <summary>
        /// A plain array has no optional members, so optionalsOnly leaves the block in place.
        /// Otherwise the block is freed once and the pointer cleared, so a second call does
        /// nothing.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            if (data != System.IntPtr.Zero)
            {
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(data);
                data = System.IntPtr.Zero;
            }
        }
        public unsafe void FromNative<T>(T[] elements, int dimension) where T : unmanaged
        {
            // Pinning keeps the managed array from moving while the raw copy writes into it.
            fixed (void* f = elements)
            {
                FromNative<T>(f, dimension);
            }
        }
        /// <summary>
        /// Reached for any array that is not a T[], and always throws, reporting that array's rank.
        /// </summary>
        public void FromNative<T>(System.Array elements, int dimension) where T : unmanaged
        {
            throw new System.InvalidOperationException(string.Format("Arrays of rank {0} are not supported", elements.Rank));
        }
        private unsafe void FromNative<T>(void* dstPtr, int totalLength) where T : unmanaged
        {
            void* srcPtr = (void*)data;
            // Copies totalLength elements' worth of bytes from the native block into the pinned
            // array. The unaligned copy makes no alignment demand and no bounds are checked, so
            // the array must hold at least totalLength elements.
            System.Runtime.CompilerServices.Unsafe.CopyBlockUnaligned(dstPtr, srcPtr, (uint)(totalLength * ElementSize<T>()));
        }
        public unsafe void FromNativeUtf8(char[] elements, int dimension)
        {
            byte* srcPtr = (byte*)(void*)data;
            for (int i = 0; i < dimension; i++)
            {
                // Each stored byte is widened straight to a char, so a byte of 200 becomes char
                // 200; no multi-byte decoding takes place.
                elements[i] = (char)srcPtr[i];
            }
        }
        public unsafe void FromNativeUtf8(System.Array multiDimArray, int dimension)
        {
            byte* srcPtr = (byte*)(void*)data;
            // indices is reused across iterations, since GetIndicesForFlatIndex overwrites every
            // entry each time.
            int[] indices = new int[multiDimArray.Rank];
            int[] rankMultipliers = NativeArrayHelper.GetRankMultipliers(multiDimArray);
            for (int i = 0; i < dimension; i++)
            {
                NativeArrayHelper.GetIndicesForFlatIndex(indices, i, rankMultipliers);
                // Cells are filled in row-major order, which matches the flat layout of the native
                // block.
                multiDimArray.SetValue((char)srcPtr[i], indices);
            }
        }
        public unsafe void ToNative<T>(T[] elements, int dimension) where T : unmanaged
        {
            fixed (void* f = elements)
            {
                ToNative<T>(f, dimension);
            }
        }
        public void ToNative<T>(System.Array elements, int dimension) where T : unmanaged
        {
            throw new System.InvalidOperationException(string.Format("Arrays of rank {0} are not supported", elements.Rank));
        }
        private unsafe void ToNative<T>(void* srcPtr, int totalLength)
        {
            // Mirror of the read copy: totalLength elements' bytes go from the pinned array into
            // the native block, which must already be at least that large.
            System.Runtime.CompilerServices.Unsafe.CopyBlockUnaligned((void*)data, srcPtr, (uint)(totalLength * ElementSize<T>()));
        }
        public unsafe void ToNativeUtf8(System.Array elements, int dimension)
        {
            byte* dstPtr = (byte*)(void*)data;
            int i = 0;
            // foreach over a System.Array visits elements in row-major order whatever the rank, so
            // the bytes land in the same layout the multi-dimensional read expects.
            foreach (char c in elements)
            {
                // Stops after dimension bytes so a larger array cannot run past the block. If the
                // array is smaller, the remaining bytes keep their previous contents.
                if (i >= dimension)
                {
                    return;
                }
                // StringHelper.ToNativeUtf8 reduces each char to a single byte.
                dstPtr[i] = Renlarex.Dds.NativeInterface.Helpers.StringHelper.ToNativeUtf8(c);
                i++;
            }
        }
    }
    /// <summary>
    /// Adds presence to NativeUnmanagedArray: an unset inner pointer stands for an absent array,
    /// which reads back as null.
    /// </summary>
    public struct NativeUnmanagedOptionalArray
    {
        private NativeUnmanagedArray array;
        /// <summary>
        /// Allocates only when nothing is held, so a later write reuses the existing block at its
        /// original size and ignores the dimension passed then.
        /// </summary>
        private void AllocateMemory<T>(int dimension) where T : unmanaged
        {
            if (!array.IsSet)
            {
                array.Initialize<T>(dimension, true);
            }
        }
        private void FreeMemory()
        {
            if (array.IsSet)
            {
                array.Destroy(false);
            }
        }
        /// <summary>
        /// The flag is ignored, so an optional array is freed on every Destroy.
        /// </summary>
        public void Destroy(bool a)
        {
            FreeMemory();
        }
        public void FromNative<T>(out T[] elements, int[] dimensions) where T : unmanaged
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            // CreateInstance with a one-entry dimensions array yields a T[] of that length. The
            // copy size is the product of dimensions.
            elements = System.Array.CreateInstance(typeof(T), dimensions) as T[];
            array.FromNative<T>(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<T>(out T[,] elements, int[] dimensions) where T : unmanaged
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(T), dimensions) as T[,];
            array.FromNative<T>(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<T>(out T[,,] elements, int[] dimensions) where T : unmanaged
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(T), dimensions) as T[,,];
            array.FromNative<T>(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<T>(out T[,,,] elements, int[] dimensions) where T : unmanaged
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(T), dimensions) as T[,,,];
            array.FromNative<T>(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<T>(out T[,,,,] elements, int[] dimensions) where T : unmanaged
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(T), dimensions) as T[,,,,];
            array.FromNative<T>(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<T>(System.Array elements, int[] dimensions) where T : unmanaged
        {
            throw new System.InvalidOperationException(string.Format("Arrays of rank {0} are not supported", elements.Rank));
        }
        public void FromNativeUtf8(out char[] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            // Same as the generic read, except each stored byte is widened to a char.
            elements = System.Array.CreateInstance(typeof(char), dimensions) as char[];
            array.FromNativeUtf8(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNativeUtf8(out char[,] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(char), dimensions) as char[,];
            // A char[,] binds to the System.Array overload of the inner read, which walks indices
            // so the cells are filled in row-major order.
            array.FromNativeUtf8(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNativeUtf8(out char[,,] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(char), dimensions) as char[,,];
            array.FromNativeUtf8(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNativeUtf8(out char[,,,] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(char), dimensions) as char[,,,];
            array.FromNativeUtf8(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNativeUtf8(out char[,,,,] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(char), dimensions) as char[,,,,];
            array.FromNativeUtf8(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNativeUtf8(System.Array elements, int[] dimensions)
        {
            throw new System.InvalidOperationException(string.Format("Arrays of rank {0} are not supported", elements.Rank));
        }
        public void ToNative<T>(T[] elements, int dimensions) where T : unmanaged
        {
            // A null array means absent: any held block is freed and nothing is written.
            if (elements == null)
            {
                FreeMemory();
                return;
            }
            // The block is allocated only on the first non-null write. The copy then fills
            // dimensions elements, so dimensions is the flat element count and not a per-rank
            // size.
            AllocateMemory<T>(dimensions);
            array.ToNative<T>(elements, dimensions);
        }
        public void ToNative<T>(T[,] elements, int dimensions) where T : unmanaged
        {
            if (elements == null)
            {
                FreeMemory();
                return;
            }
            AllocateMemory<T>(dimensions);
            array.ToNative<T>(elements, dimensions);
        }
        public void ToNative<T>(T[,,] elements, int dimensions) where T : unmanaged
        {
            if (elements == null)
            {
                FreeMemory();
                return;
            }
            AllocateMemory<T>(dimensions);
            array.ToNative<T>(elements, dimensions);
        }
        public void ToNative<T>(T[,,,] elements, int dimensions) where T : unmanaged
        {
            if (elements == null)
            {
                FreeMemory();
                return;
            }
            AllocateMemory<T>(dimensions);
            array.ToNative<T>(elements, dimensions);
        }
        public void ToNative<T>(T[,,,,] elements, int dimensions) where T : unmanaged
        {
            if (elements == null)
            {
                FreeMemory();
                return;
            }
            AllocateMemory<T>(dimensions);
            array.ToNative<T>(elements, dimensions);
        }
        public void ToNative<T>(System.Array elements, int dimensions) where T : unmanaged
        {
            throw new System.InvalidOperationException(string.Format("Arrays of rank {0} are not supported", elements.Rank));
        }
        public void ToNativeUtf8(System.Array elements, int dimension)
        {
            if (elements == null)
            {
                FreeMemory();
                return;
            }
            // Byte is the element type because each char is stored in one byte, so dimension chars
            // take dimension bytes.
            AllocateMemory<byte>(dimension);
            array.ToNativeUtf8(elements, dimension);
        }
    }
    public partial struct NativeManagedArray
    {
        /// <summary>
        /// Native heap pointer for arrays of managed-element structs; zero again means no block.
        /// </summary>
        private System.IntPtr data;
        private static int ElementSize<T>()
        {
            return System.Runtime.CompilerServices.Unsafe.SizeOf<T>();
        }
        internal bool IsSet => data != System.IntPtr.Zero;
    }
    /// <summary>
    /// Optional wrapper over NativeManagedArray, whose elements are native TUnmanaged structs that
    /// mirror managed TManaged objects.
    /// </summary>
    public struct NativeManagedOptionalArray
    {
        private NativeManagedArray array;
        /// <summary>
        /// Allocates only when nothing is held. allocatePointers defaults to true and is forwarded
        /// to the inner Initialize.
        /// </summary>
        private void AllocateMemory<TManaged, TUnmanaged>(int dimension, bool allocatePointers = true)
            where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (!array.IsSet)
            {
                array.Initialize<TManaged, TUnmanaged>(dimension, allocatePointers, true);
            }
        }
        /// <summary>
        /// The element count is forwarded to the inner Destroy so it can release each element.
        /// </summary>
        private void FreeMemory<TManaged, TUnmanaged>(int dimension) where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (array.IsSet)
            {
                array.Destroy<TManaged, TUnmanaged>(dimension, false);
            }
        }
        /// <summary>
        /// optionalsOnly is not forwarded, so the held array is always freed in full.
        /// </summary>
        public void Destroy<TManaged, TUnmanaged>(int dimension, bool optionalsOnly) where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            FreeMemory<TManaged, TUnmanaged>(dimension);
        }
        public void FromNative<TManaged, TUnmanaged>(out TManaged[] elements, bool keysOnly, int[] dimensions) where TManaged : new() where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(TManaged), dimensions) as TManaged[];
            // Every slot receives a new TManaged before the copy, so the native-to-managed step
            // writes into existing objects rather than nulls.
            NativeArrayHelper.InitializeArray<TManaged>(elements, dimensions);
            array.FromNative<TManaged, TUnmanaged>(elements, keysOnly, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<TManaged, TUnmanaged>(out TManaged[,] elements, bool keysOnly, int[] dimensions) where TManaged : new() where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(TManaged), dimensions) as TManaged[,];
            NativeArrayHelper.InitializeArray<TManaged>(elements, dimensions);
            array.FromNative<TManaged, TUnmanaged>(elements, keysOnly, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<TManaged, TUnmanaged>(out TManaged[,,] elements, bool keysOnly, int[] dimensions) where TManaged : new() where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(TManaged), dimensions) as TManaged[,,];
            NativeArrayHelper.InitializeArray<TManaged>(elements, dimensions);
            array.FromNative<TManaged, TUnmanaged>(elements, keysOnly, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<TManaged, TUnmanaged>(out TManaged[,,,] elements, bool keysOnly, int[] dimensions) where TManaged : new() where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(TManaged), dimensions) as TManaged[,,,];
            NativeArrayHelper.InitializeArray<TManaged>(elements, dimensions);
            array.FromNative<TManaged, TUnmanaged>(elements, keysOnly, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<TManaged, TUnmanaged>(out TManaged[,,,,] elements, bool keysOnly, int[] dimensions) where TManaged : new() where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(TManaged), dimensions) as TManaged[,,,,];
            NativeArrayHelper.InitializeArray<TManaged>(elements, dimensions);
            array.FromNative<TManaged, TUnmanaged>(elements, keysOnly, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<TManaged, TUnmanaged>(out TManaged[,,,,,] elements, bool keysOnly, int[] dimensions) where TManaged : new() where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }
            elements = System.Array.CreateInstance(typeof(TManaged), dimensions) as TManaged[,,,,,];
            NativeArrayHelper.InitializeArray<TManaged>(elements, dimensions);
            array.FromNative<TManaged, TUnmanaged>(elements, keysOnly, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative<TManaged, TUnmanaged>(out System.Array elements, bool keysOnly, int[] dimensions) where TManaged : new() where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            // Always throws. Here the rank is taken from dimensions.Length, because elements is an
            // out parameter that has no value yet.
            throw new System.InvalidOperationException(string.Format("Arrays of rank {0} are not supported", dimensions.Length));
        }
        public void ToNative<TManaged, TUnmanaged>(System.Array elements, bool keysOnly, int dimension) where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            // Null frees any held array. Otherwise the array is allocated on first use and
            // dimension elements are copied in, with keysOnly passed along.
            if (elements == null)
            {
                FreeMemory<TManaged, TUnmanaged>(dimension);
                return;
            }
            AllocateMemory<TManaged, TUnmanaged>(dimension);
            array.ToNative<TManaged, TUnmanaged>(elements, keysOnly, dimension);
        }
    }
    /// <summary>
    /// Index arithmetic for walking rectangular arrays as flat row-major sequences.
    /// </summary>
    internal static class NativeArrayHelper
    {
        /// <summary>
        /// Returns each rank's stride, the number of flat positions spanned by one step in that
        /// rank. For lengths 2x3x4 the result is [12, 4, 1], and the last stride is always 1.
        /// </summary>
        public static int[] GetRankMultipliers(System.Array array)
        {
            int rank = array.Rank;
            int[] rankMultipliers = new int[rank];
            rankMultipliers[rank - 1] = 1;
            // Strides are built from the last rank backward, each being the next stride times the
            // next rank's length.
            for (int i = rank - 1; i > 0; i--)
            {
                rankMultipliers[i - 1] = rankMultipliers[i] * array.GetLength(i);
            }
            return rankMultipliers;
        }

        /// <summary>
        /// Turns a flat position into indices by dividing by each stride and keeping the remainder.
        /// With strides [12, 4, 1], flat index 17 gives 17/12 = 1 rem 5, then 5/4 = 1 rem 1, then
        /// 1/1 = 1, so the result is [1, 1, 1].
        /// </summary>
        public static void GetIndicesForFlatIndex(int[] indices, int flatIndex, int[] rankMultipliers)
        {
            for (int i = 0; i < indices.Length; i++)
            {
                indices[i] = flatIndex / rankMultipliers[i];
                flatIndex %= rankMultipliers[i];
            }
        }

        /// <summary>
        /// Product of all dimensions, so [2, 3, 4] gives 24; an empty array gives 1 and any zero
        /// dimension gives 0.
        /// </summary>
        public static int GetTotalLength(int[] dimensions)
        {
            int length = 1;
            for (int i = 0; i < dimensions.Length; i++)
            {
                length *= dimensions[i];
            }
            return length;
        }
        /// <summary>
        /// Puts a fresh TManaged in each slot. The count comes from dimensions while the strides
        /// come from the array itself.
        /// </summary>
        public static void InitializeArray<TManaged>(System.Array array, int[] dimensions) where TManaged : new()
        {
            int[] indices = new int[array.Rank];
            int totalLength = GetTotalLength(dimensions);
            int[] rankMultipliers = GetRankMultipliers(array);
            for (int i = 0; i < totalLength; i++)
            {
                GetIndicesForFlatIndex(indices, i, rankMultipliers);
                array.SetValue(new TManaged(), indices);
            }
        }
    }
}
