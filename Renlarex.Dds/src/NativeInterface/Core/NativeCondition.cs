using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using static Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers;
using static Renlarex.Dds.NativeInterface.Helpers.ReturnCode;
#if NETSTANDARD2_0
using Handle = System.Runtime.InteropServices.HandleRef;
#else
using Handle = System.IntPtr;
#endif

namespace Renlarex.Dds.NativeInterface.Core
{
    internal abstract class NativeCondition : IDisposable
    {
        private static readonly INativeStorage nativeStorage = new NativeStorage();

        internal abstract IntPtr ConditionHandle { get; }

        public bool TriggerValue
            => Helpers.GlobalHelpers.FromNative(Generated.DDS_Condition.get_trigger_value((Generated.DDS_Condition)ConditionHandle));

        // Indicates that the object has been disposed.
        public bool Disposed { get; protected set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal abstract void Dispose(bool freeManagedResources);

        internal static T GetManagedCondition<T>(IntPtr nativeConditionPtr)
            where T : class
            => NativeStorageMethods.GetManagedObject<T>(
                nativeStorage,
                nativeConditionPtr,
                true);

        internal static void SetManagedCondition(
            IntPtr nativeCondition,
            object managedCondition,
            GCHandleType handleType = GCHandleType.Normal)
            => NativeStorageMethods.StoreManagedObject(
                nativeStorage,
                nativeCondition,
                managedCondition,
                handleType);

        internal static bool TryDestroyCondition(
            IntPtr nativeCondition,
            Func<IntPtr, Generated.DDS_ReturnCode_t> deleteAction)
            => IsOk(NativeStorageMethods.TryDestroyManagedObject(nativeStorage, nativeCondition, deleteAction));

        protected NativeCondition()
        {
        }

        private class NativeStorage : INativeStorage
        {
            public IntPtr GetObject(IntPtr nativeCondition)
                => Generated.DDS_Condition.get_user_objectI((Generated.DDS_Condition)nativeCondition);

            public void SetObject(IntPtr nativeCondition, IntPtr nativeObject)
                => Generated.DDS_Condition.set_user_objectI(
                    (Generated.DDS_Condition)nativeCondition,
                    nativeObject);
        }
    }
}
