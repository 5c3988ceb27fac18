// Missing piece of the vendored DDS library: the operations of NativeManagedArray, a natively
// allocated block of structured elements, each converted through its INativeTopicType. They
// follow NativeUnmanagedArray: the block comes from the native heap and the elements are laid
// out flat in row-major order.
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public partial struct NativeManagedArray
    {
        /// <summary>
        /// Allocates room for dimension elements (or, without allocateMemory, reuses the block)
        /// and initializes each element.
        /// </summary>
        public unsafe void Initialize<TManaged, TUnmanaged>(int dimension, bool allocatePointers, bool allocateMemory)
            where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (allocateMemory)
            {
                data = GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(dimension * ElementSize<TUnmanaged>());
            }
            System.Runtime.CompilerServices.Unsafe.InitBlock((void*)data, 0, (uint)(dimension * ElementSize<TUnmanaged>()));
            for (int i = 0; i < dimension; i++)
            {
                ElementAt<TUnmanaged>(i).Initialize(allocatePointers, allocateMemory);
            }
        }

        /// <summary>
        /// Destroys each element; unless only optional members go, the block is freed as well.
        /// </summary>
        public void Destroy<TManaged, TUnmanaged>(int dimension, bool optionalsOnly)
            where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            if (data == System.IntPtr.Zero)
            {
                return;
            }
            for (int i = 0; i < dimension; i++)
            {
                ElementAt<TUnmanaged>(i).Destroy(optionalsOnly);
            }
            if (!optionalsOnly)
            {
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(data);
                data = System.IntPtr.Zero;
            }
        }

        /// <summary>Fills the existing managed elements, of any rank, from the native elements.</summary>
        public void FromNative<TManaged, TUnmanaged>(System.Array elements, bool keysOnly, int totalLength)
            where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            int[] indices = new int[elements.Rank];
            int[] rankMultipliers = NativeArrayHelper.GetRankMultipliers(elements);
            for (int i = 0; i < totalLength; i++)
            {
                NativeArrayHelper.GetIndicesForFlatIndex(indices, i, rankMultipliers);
                ElementAt<TUnmanaged>(i).FromNative((TManaged)elements.GetValue(indices), keysOnly);
            }
        }

        /// <summary>Writes the managed elements, of any rank, into the native elements.</summary>
        public void ToNative<TManaged, TUnmanaged>(System.Array elements, bool keysOnly, int totalLength)
            where TUnmanaged : unmanaged, INativeTopicType<TManaged>
        {
            int[] indices = new int[elements.Rank];
            int[] rankMultipliers = NativeArrayHelper.GetRankMultipliers(elements);
            for (int i = 0; i < totalLength; i++)
            {
                NativeArrayHelper.GetIndicesForFlatIndex(indices, i, rankMultipliers);
                ElementAt<TUnmanaged>(i).ToNative((TManaged)elements.GetValue(indices), keysOnly);
            }
        }

        private unsafe ref TUnmanaged ElementAt<TUnmanaged>(int index) where TUnmanaged : unmanaged
        {
            return ref Ref<TUnmanaged>.PtrToRef(data + index * ElementSize<TUnmanaged>());
        }
    }
}
