// Missing piece of the vendored DDS library: the small internal contracts between the managed
// entities and their native counterparts.
namespace Renlarex.Dds.NativeInterface.Core
{
    using System;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.Core.Status;

    /// <summary>
    /// A slot in a native object that stores one pointer-sized value, used to keep the GCHandle
    /// of the managed wrapper.
    /// </summary>
    internal interface INativeStorage
    {
        IntPtr GetObject(IntPtr nativeEntity);

        void SetObject(IntPtr nativeEntity, IntPtr nativeObject);
    }

    /// <summary>A native entity whose listener is installed for a status mask.</summary>
    internal interface IListenerHolder
    {
        void SetListener(StatusMask mask);
    }

    /// <summary>A held lock, released by Dispose.</summary>
    internal interface ILock : IDisposable
    {
    }

    /// <summary>The pointer handed to native code for one managed sample.</summary>
    internal struct NativeSampleHandle
    {
        internal GCHandle gcHandle;

        internal IntPtr samplePtr;
    }

    /// <summary>Makes and frees the native pointers of managed samples.</summary>
    internal interface INativeSampleHandleProvider
    {
        NativeSampleHandle GetHandle(object sample);

        void ReleaseHandle(NativeSampleHandle handle);
    }

    /// <summary>Gives the managed sample behind a native sample pointer.</summary>
    internal delegate object ManagedSampleProvider(IntPtr nativeSample);
}
