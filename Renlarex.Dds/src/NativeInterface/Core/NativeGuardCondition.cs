/*
 * Creates a native guard condition, links a managed object to it through a weak GC handle, and
 * wraps the pointer in a generated handle that takes over deletion. The constructor cleans up by
 * itself if anything throws, disposing the wrapper when it exists or deleting the raw pointer
 * otherwise. Disposal, whether explicit or from the finalizer, disposes the wrapper only while it
 * is still valid.
 */
using System;
using System.Runtime.InteropServices;
using static Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers;
using static Renlarex.Dds.NativeInterface.Helpers.ReturnCode;

namespace Renlarex.Dds.NativeInterface.Core
{
    internal sealed class NativeGuardCondition : NativeCondition
    {
        public NativeGuardCondition(object managedCondition)
        {
            var ptr = CheckResult(Generated.DDS_GuardCondition.@new());
            try
            {
                // The handle is weak, so this registration alone does not keep the managed
                // condition alive.
                SetManagedCondition(ptr, managedCondition, GCHandleType.Weak);
                Handle = new Generated.DDS_GuardCondition(ptr, DestroyCondition);
                CheckResult(Handle);
                // With the wrapper's own finalizer suppressed, its release happens through this
                // class's Dispose.
                GC.SuppressFinalize(Handle);
            }
            // Once assigned above, Handle owns DestroyCondition.
            // Unlikely, but if get outside exception before that, then we
            // need to clean up ourselves...
            catch (Exception)
            {
                if (Handle != null)
                {
                    Handle.Dispose();
                }
                else
                {
                    DestroyCondition(ptr);
                }
                throw;
            }
        }

        private static bool DestroyCondition(IntPtr nativeCondition)
            => TryDestroyCondition(
                nativeCondition,
                ptr => Generated.DDS_GuardCondition.delete(ptr));

        public Generated.DDS_GuardCondition Handle { get; }

        internal override IntPtr ConditionHandle
            => CheckNotClosed(Handle, "GuardCondition").Ptr;

        internal void SetTriggerValue(bool value)
            => CheckResult(
                Generated.DDS_GuardCondition.set_trigger_value(
                    Handle,
                    value.ToNative()));

        ~NativeGuardCondition()
        {
            Dispose(false);
        }

        /// <summary>
        /// The flag is ignored, so both disposal paths do the same work, and Disposed is set even
        /// if the handle was already invalid.
        /// </summary>
        internal override void Dispose(bool _)
        {
            Disposed = true;
            if (Handle?.IsInvalid == false)
            {
                Handle.Dispose();
            }
        }
    }
}
