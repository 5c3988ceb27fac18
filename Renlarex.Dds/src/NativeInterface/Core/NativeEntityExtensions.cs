// Missing piece of the vendored DDS library: the managed entity linked to a native entity
// pointer, as an extension on the pointer.
using System;

namespace Renlarex.Dds.NativeInterface.Core
{
    internal static class NativeEntityExtensions
    {
        /// <summary>The managed entity stored for the native entity; a missing one throws.</summary>
        internal static T GetManagedEntity<T>(this IntPtr nativeEntity) where T : class
        {
            return NativeEntity.GetManagedEntity<T>(nativeEntity, true);
        }
    }
}
