/*
 * Stores the address of an unmanaged value so a by-ref can be kept in a struct field and recovered
 * later as ref T or IntPtr.
 */
using System;
using System.Runtime.CompilerServices;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal struct Ref<T> where T : unmanaged
    {
        private unsafe readonly void* ptr;

        internal unsafe Ref(ref T reference)
        {
            // Unsafe.AsPointer does not pin, so the referent must not move while this Ref is used.
            ptr = Unsafe.AsPointer(ref reference);
        }

        internal unsafe ref T Reference => ref Unsafe.AsRef<T>(ptr);

        internal unsafe IntPtr Pointer => (IntPtr)ptr;

        internal unsafe static ref T PtrToRef(IntPtr ptr)
        {
            return ref Unsafe.AsRef<T>(ptr.ToPointer());
        }
    }
}
