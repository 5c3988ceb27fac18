/*
 * Extension methods that tie a managed object to a native entity by storing a GCHandle pointer in
 * the entity's slot on INativeStorage. StoreManagedObject allocates the handle and
 * GetManagedObject resolves it back to the object. ReleaseManagedObject and DestroyManagedObject
 * clear the slot and free the handle. DestroyManagedObject also runs a caller-supplied native
 * delete and frees the handle only if that delete succeeds.
 */
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Renlarex.Dds.NativeInterface.Core
{
    internal static class NativeStorageMethods
    {
        internal static void StoreManagedObject(
            this INativeStorage self,
            IntPtr nativeEntity,
            Object managedObject,
            GCHandleType handleType = GCHandleType.Normal)
        {
            // The handle pins the object's lifetime (for Normal) until freed; ownership passes to
            // the native slot once SetObject succeeds.
            var handle = GCHandle.Alloc(managedObject, handleType);
            try
            {
                self.SetObject(nativeEntity, GCHandle.ToIntPtr(handle));
            }
            catch (Exception)
            {
                // Without this, a failed store would leak the handle, since nothing else holds its
                // pointer.
                handle.Free();
                throw;
            }
        }

        internal static T GetManagedObject<T>(
            this INativeStorage self,
            IntPtr nativeEntity, bool throwIfMissing = true) where T : class
        {
            if (nativeEntity == IntPtr.Zero)
            {
                return null;
            }

            var handle = self.GetObject(nativeEntity);
            if (throwIfMissing)
            {
                // When the caller demands a value, a zero handle goes to ReturnCode.CheckResult
                // instead of yielding null.
                ReturnCode.CheckResult(handle);
            }
            else if (handle == IntPtr.Zero)
            {
                return null;
            }

            var gcHandle = GCHandle.FromIntPtr(handle);
            if (!gcHandle.IsAllocated)
            {
                throw new SEHException($"weak handle no longer valid");
            }

            return (T)gcHandle.Target;
        }

        internal static void ReleaseManagedObject(
            this INativeStorage self,
            IntPtr nativeEntity)
        {
            var handle = self.GetObject(nativeEntity);
            if (handle != IntPtr.Zero)
            {
                // The slot is cleared before freeing, so a later lookup sees zero rather than a
                // freed handle.
                self.SetObject(nativeEntity, IntPtr.Zero);
                GCHandle.FromIntPtr(handle).Free();
            }
        }

        internal static DDS_ReturnCode_t DestroyManagedObject(
            this INativeStorage self,
            IntPtr nativeEntity,
            Func<IntPtr, DDS_ReturnCode_t> deleteAction,
            bool throwOnError = true)
        {
            var handle = self.GetObject(nativeEntity);
            if (handle != IntPtr.Zero)
            {
                var gcHandle = GCHandle.FromIntPtr(handle);
                // The slot is emptied before the native delete runs, so nothing can resolve the
                // object through this entity during deletion.
                self.SetObject(nativeEntity, IntPtr.Zero);
                var err = deleteAction.Invoke(nativeEntity);
                if (!ReturnCode.IsOk(err))
                {
                    // Putting the pointer back keeps the object reachable, and the handle is not
                    // freed, so the entity can be deleted again later.
                    self.SetObject(nativeEntity, handle);  // restore handle
                    if (throwOnError)
                    {
                        ReturnCode.CheckResult(err);
                    }
                    else
                    {
                        return err;
                    }
                }
                gcHandle.Free();
            }
            else
            {
                // No managed object was stored, so only the native delete runs and its result is
                // reported the same way.
                var err = deleteAction.Invoke(nativeEntity);
                if (!ReturnCode.IsOk(err))
                {
                    if (throwOnError)
                    {
                        ReturnCode.CheckResult(err);
                    }
                    else
                    {
                        return err;
                    }
                }
            }
            return DDS_ReturnCode_t.DDS_RETCODE_OK;
        }

        /// <summary>
        /// Same as DestroyManagedObject, but errors are returned instead of thrown, for example a
        /// failed delete returns its code and leaves the handle stored.
        /// </summary>
        internal static DDS_ReturnCode_t TryDestroyManagedObject(
            this INativeStorage self,
            IntPtr nativeEntity,
            Func<IntPtr, DDS_ReturnCode_t> deleteAction) =>
            DestroyManagedObject(self, nativeEntity, deleteAction, false);
    }
}
