/*
 * Declares handle-based operations to create and destroy a native sample and to initialize or
 * release its unmanaged contents, reporting success as RENLAREXBool.
 */
using System;

using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    internal interface INativeTypeSupport
    {
        IntPtr CreateData();

        void DestroyData(IntPtr sample);

        RENLAREXBool InitializeUnmanagedData(IntPtr sample,
            RENLAREXBool allocatePointers,
            RENLAREXBool allocateMemory);

        RENLAREXBool DestroyUnmanagedData(IntPtr sample);
    }
}
