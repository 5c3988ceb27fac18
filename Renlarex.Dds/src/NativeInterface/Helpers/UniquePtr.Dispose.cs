// Missing piece of the vendored DDS library: the release half of UniquePtr, freeing the block
// that UniquePtr.New took from the native heap.
using System;
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal partial struct UniquePtr<T>
    {
        /// <summary>
        /// Frees the block once; a second call, or a call on an empty pointer, does nothing.
        /// </summary>
        public unsafe void Dispose()
        {
            if (ptr != null)
            {
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc((IntPtr)ptr);
                ptr = null;
            }
        }
    }
}
