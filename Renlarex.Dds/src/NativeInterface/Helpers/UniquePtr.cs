/*
 * Owns a pointer to a native heap block sized for one T, exposing it both as an IntPtr and as a
 * ref T.
 */
using System;
using System.Runtime.CompilerServices;
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal partial struct UniquePtr<T> : IDisposable where T : unmanaged
    {
        private unsafe void* ptr;

        private unsafe UniquePtr(void* ptr)
        {
            this.ptr = ptr;
        }

        internal unsafe IntPtr Ptr => (IntPtr)ptr;

        internal unsafe ref T Value => ref Unsafe.AsRef<T>(ptr);

        internal unsafe static UniquePtr<T> New()
        {
            // Allocates Unsafe.SizeOf<T>() bytes through the native heap function. A default
            // UniquePtr has a null pointer, so Value is usable only on instances created here.
            return new UniquePtr<T>(GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(Unsafe.SizeOf<T>()).ToPointer());
        }
    }
}
