/*
 * Turns a native sequence of object pointers into the managed objects registered for them. Each
 * native pointer is looked up in an INativeStorage that yields a GCHandle pointer, and that
 * handle's target becomes the list element.
 */
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal class NativeReferenceSeq<TSequence, TManagedElement> : NativeSeqBase<TSequence>
        where TSequence : struct, INativeSequence<TSequence>
        where TManagedElement : class
    {
        private readonly INativeStorage nativeStorage;

        internal NativeReferenceSeq(INativeStorage nativeStorage)
        {
            this.nativeStorage = nativeStorage;
        }

        internal List<TManagedElement> FromNative()
        {
           return FromNative(ref Native, nativeStorage);
        }

        internal static List<TManagedElement> FromNative(ref TSequence native, INativeStorage nativeStorage)
        {
            int length = native.Length;
            var result = new List<TManagedElement>(length);

            for (int i = 0; i < length; i++)
            {
                IntPtr nativeRefPtr = ReturnCode.CheckResult(GlobalHelpers.Dereference<IntPtr>(
                        ReturnCode.CheckResult(
                            native.GetReference(i))));

                // A zero result or a freed handle means no managed object is known for that
                // element, so it is skipped and the list can be shorter than the sequence.
                IntPtr managedRefPtr = nativeStorage.GetObject(nativeRefPtr);

                if (managedRefPtr != IntPtr.Zero)
                {
                    GCHandle handle = GCHandle.FromIntPtr(managedRefPtr);
                    if (handle.IsAllocated)
                    {
                        // Throws InvalidCastException if the handle targets an object of another
                        // type.
                        result.Add((TManagedElement)handle.Target);
                    }
                }
            }

            return result;
        }
    }
}
