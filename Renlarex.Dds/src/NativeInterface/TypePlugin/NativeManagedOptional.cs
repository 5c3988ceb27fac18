/*
 * Holds an optional nested structure as a pointer to one native TUnmanaged struct, where zero
 * means absent. Writing a non-null managed value allocates and initializes the struct on first
 * use, then copies into it; writing null destroys and frees it. Reading an absent value yields
 * default(TManaged), and otherwise a new TManaged filled from the struct.
 */
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public struct NativeManagedOptional
    {
        private System.IntPtr value;
        private static int DataSize<T>()
        {
            return System.Runtime.CompilerServices.Unsafe.SizeOf<T>();
        }
        /// <summary>
        /// Returns a reference into native memory, so Initialize, Destroy and the copy calls act on
        /// the struct in place.
        /// </summary>
        private ref T GetValue<T>()
        {
            unsafe
            {
                return ref System.Runtime.CompilerServices.Unsafe.AsRef<T>((void*)value);
            }
        }
        private bool IsSet => value != System.IntPtr.Zero;
        private void AllocateMemory<TManaged, TUnmanaged>()
            where TUnmanaged : INativeTopicType<TManaged>
        {
            if (!IsSet)
            {
                value = GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(DataSize<TUnmanaged>());
                // The struct's own Initialize runs on the new block before any copy uses it.
                GetValue<TUnmanaged>().Initialize(true, true);
            }
        }
        private void FreeMemory<TManaged, TUnmanaged>() where TUnmanaged : INativeTopicType<TManaged>
        {
            if (IsSet)
            {
                // Nested members are released first, because freeing the block first would leave
                // them unreachable.
                GetValue<TUnmanaged>().Destroy(false);
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(value);
                value = System.IntPtr.Zero;
            }
        }
        public void Initialize<TManaged, TUnmanaged>(bool allocatePointers, bool allocateMemory)
            where TUnmanaged : INativeTopicType<TManaged>
        {
            // The pointer is cleared before any allocation, so IsSet starts false and
            // AllocateMemory will run.
            value = System.IntPtr.Zero;
            if (allocateMemory)
            {
                AllocateMemory<TManaged, TUnmanaged>();
            }
        }
        public void Destroy<TManaged, TUnmanaged>(bool a) where TUnmanaged : INativeTopicType<TManaged>
        {
            if (IsSet)
            {
                FreeMemory<TManaged, TUnmanaged>();
            }
        }
        public void FromNative<TManaged, TUnmanaged>(out TManaged managedData) where TManaged : new() where TUnmanaged : INativeTopicType<TManaged>
        {
            if (!IsSet)
            {
                managedData = default(TManaged);
                return;
            }
            managedData = new TManaged();
            GetValue<TUnmanaged>().FromNative(managedData, false);
        }
        public void ToNative<TManaged, TUnmanaged>(TManaged managedData) where TManaged : new() where TUnmanaged : INativeTopicType<TManaged>
        {
            if (!IsSet)
            {
                if (!object.ReferenceEquals(managedData, null))
                {
                    AllocateMemory<TManaged, TUnmanaged>();
                }
            }
            else if (object.ReferenceEquals(managedData, null))
            {
                FreeMemory<TManaged, TUnmanaged>();
            }
            if (!object.ReferenceEquals(managedData, null))
            {
                GetValue<TUnmanaged>().ToNative(managedData, false);
            }
        }
    }
}
