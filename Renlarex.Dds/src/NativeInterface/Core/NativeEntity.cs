using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;
using static Renlarex.Dds.NativeInterface.Helpers.ReturnCode;
#if NETSTANDARD2_0
using Handle = System.Runtime.InteropServices.HandleRef;
#else
using Handle = System.IntPtr;
#endif

namespace Renlarex.Dds.NativeInterface.Core
{
    internal abstract class NativeEntity : IDisposable
    {
        internal static INativeStorage NativeStorage { get; } = new StorageProvider();

        internal abstract IntPtr EntityHandle { get; }

        /// <summary>
        /// Enables the entity.
        /// </summary>
        public void Enable()
        {
            CheckResult(Generated.DDS_Entity.enable((Generated.DDS_Entity)EntityHandle));
        }

        public bool Enabled
            => GlobalHelpers.FromNative(Generated.DDS_Entity.is_enabled((Generated.DDS_Entity)EntityHandle));

        public DDS_InstanceHandle_t InstanceHandle
            => Generated.DDS_Entity.get_instance_handle((Generated.DDS_Entity)EntityHandle);

        /// <summary>
        /// Get the <c>DDS_StatusCondition</c> associated with the <c>DDS_Entity</c>.
        /// </summary>
        /// <param name="managedCondition">
        /// The managed object associated with the condition.
        /// </param>
        /// <returns><see cref="NativeStatusCondition"/> object with retrieved handle.</returns>
        public NativeStatusCondition GetStatusCondition(object? managedCondition) => new NativeStatusCondition(this, managedCondition);

        /// <summary>
        /// Gets changes in status since the last time the status was read or reset.
        /// </summary>
        public uint StatusChanges =>
            Generated.DDS_Entity.get_status_changes((Generated.DDS_Entity)EntityHandle);

        // Indicates that the object has been disposed.
        public bool Disposed { get; private protected set; }

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Child entities should locally free managed members if provided
        /// with true.
        /// </summary>
        /// <param name="freeManagedResources">
        /// When true, indicates the <code>Dispose()</code> method is being
        /// called, otherwise the garbage collector is in the process of cleaning
        /// up these resources.
        ///</param>
        internal abstract void Dispose(bool freeManagedResources);

        internal static T GetManagedEntity<T>(IntPtr nativeEntityPtr, bool throwIfMissing = true)
            where T : class
            => NativeStorageMethods.GetManagedObject<T>(
                NativeStorage,
                nativeEntityPtr,
                throwIfMissing);

        internal static void SetManagedEntity(
            IntPtr nativeEntity,
            object managedEntity)
            => NativeStorageMethods.StoreManagedObject(
                NativeStorage,
                nativeEntity,
                managedEntity,
                GCHandleType.Normal);

        internal static void ReleaseManagedEntity(IntPtr nativeEntity)
            => NativeStorageMethods.ReleaseManagedObject(NativeStorage, nativeEntity);

        internal static void DestroyEntity(
            IntPtr nativeEntity,
            Func<IntPtr, Generated.DDS_ReturnCode_t> deleteAction)
            => NativeStorageMethods.DestroyManagedObject(
                NativeStorage,
                nativeEntity,
                deleteAction,
                true);

        internal static Generated.DDS_ReturnCode_t TryDestroyEntity(
            IntPtr nativeEntity,
            Func<IntPtr, Generated.DDS_ReturnCode_t> deleteAction)
            => NativeStorageMethods.TryDestroyManagedObject(NativeStorage, nativeEntity, deleteAction);

        internal void Lock() => CheckResult(Generated.DDS_Entity.@lock((Generated.DDS_Entity)EntityHandle));

        internal void Unlock() => CheckResult(Generated.DDS_Entity.unlock((Generated.DDS_Entity)EntityHandle));

        protected NativeEntity()
        {
        }

        private class StorageProvider : INativeStorage
        {
            public IntPtr GetObject(IntPtr nativeEntity)
                => Generated.DDS_Entity.get_reserved_cxx_dataI((Generated.DDS_Entity)nativeEntity);

            public void SetObject(IntPtr nativeEntity, IntPtr nativeObject)
                => CheckResult(
                    Generated.DDS_Entity.set_reserved_cxx_dataI(
                        (Generated.DDS_Entity)nativeEntity,
                        nativeObject));
        }
    }
}
