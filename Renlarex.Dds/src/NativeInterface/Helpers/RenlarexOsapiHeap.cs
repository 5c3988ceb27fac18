/*
 * Binds to reallocation entry points of the native nddscore heap and wraps the general
 * reallocation call for arrays. The two enums supply the allocator kind and header generation
 * values passed across the native call, so their numeric values must match the ones the native
 * library expects.
 */
using System;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal static class RENLAREXOsapiHeap
    {
        internal enum AllocatorKind
        {
            RENLAREX_OSAPI_STRUCT_ALLOC = 0x4E444441,
            RENLAREX_OSAPI_STRING_ALLOC = 0x4E444442,
            RENLAREX_OSAPI_ARRAY_ALLOC = 0x4E444443,
            RENLAREX_OSAPI_BUFFER_ALLOC = 0x4E444444,
            RENLAREX_OSAPI_BUFFER_ALIGN_ALLOC = 0x4E444445,
            RENLAREX_OSAPI_MALLOC_ALLOC = 0x4E444446,
            RENLAREX_OSAPI_FREED_BLOCK = 0x7B9B9B9B
        }

        internal enum HeaderGenerationKind
        {
            RENLAREX_OSAPI_HEAP_HEADER_GENERATION_KIND_DEFAULT,
            RENLAREX_OSAPI_HEAP_HEADER_GENERATION_KIND_FORCE_SKIP,
            RENLAREX_OSAPI_HEAP_HEADER_GENERATION_KIND_FORCE_ADD
        };

        /// <summary>
        /// The storage pointer is passed by ref so that the native call can replace it with the
        /// address of the reallocated string.
        /// </summary>
        [DllImport("nddscore", EntryPoint = "RENLAREXOsapiHeap_reallocateStringFunc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool reallocateStringFunc(
            ref IntPtr stringStoragePointer,
            int stringSize);

        [DllImport("nddscore", EntryPoint = "RENLAREXOsapiHeap_reallocateMemoryInternal", CallingConvention = CallingConvention.Cdecl)]
        private static extern RENLAREXBool reallocateMemoryInternal(
            ref IntPtr ptr, // Pointer to the allocated buffer
            int size, // Requested size for buffer
            int alignment, // Requested alignment for buffer
            RENLAREXBool reallocPtr,
            HeaderGenerationKind heapHeaderGenerationKind,
            IntPtr caller,
            AllocatorKind allocKind,
            IntPtr typeName);

        /// <summary>
        /// Fixes every option except the pointer and size: alignment -1, reallocation enabled,
        /// default header generation, no caller or type name, and the array allocator kind. destPtr
        /// is updated in place with the address of the resulting block.
        /// </summary>
        internal static RENLAREXBool reallocateArray(ref IntPtr destPtr, int size)
        {
            return reallocateMemoryInternal(ref destPtr, size, -1, RENLAREXBool.True,
                HeaderGenerationKind.RENLAREX_OSAPI_HEAP_HEADER_GENERATION_KIND_DEFAULT, IntPtr.Zero,
                AllocatorKind.RENLAREX_OSAPI_ARRAY_ALLOC, IntPtr.Zero);
        }
    }
}
