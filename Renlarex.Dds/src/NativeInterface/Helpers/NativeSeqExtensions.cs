/*
 * Converts between managed collections and native sequence structs by calling a per-element
 * translation delegate on each native slot. ToNative builds a new sequence sized to the
 * collection's count and has the delegate write each managed element straight into its slot.
 * FromNative reads every slot back through Ref.PtrToRef into a new managed array of the same
 * length. Both methods reach slot i through GetReference(i), which returns that slot's address as
 * an IntPtr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal static class NativeSeqExtensions
    {
        internal unsafe static void ToNative<TManagedElement, TElement, TSequence>
            (this ICollection<TManagedElement> managedElementList,
             out TSequence nativeElementSeq,
             ToNativeDelegate<TManagedElement, TElement> toNativeTranslation)
          where TManagedElement : class
          where TElement : unmanaged
          where TSequence : struct, INativeSequence<TSequence>
        {
            int length = managedElementList.Count;
            // The output starts as a default struct and is initialized before EnsureLength is
            // asked for length slots, so the loop can then write slots 0 to length-1.
            nativeElementSeq = default;
            nativeElementSeq.Initialize();
            nativeElementSeq.EnsureLength(length);
            for (int i = 0; i < length; i++)
            {
                // The slot address is turned into a ref TElement, so the delegate fills native
                // memory in place instead of returning a copy.
                toNativeTranslation
                    .Invoke(managedElementList.ElementAt(i),
                            ref Unsafe.AsRef<TElement>(nativeElementSeq.GetReference(i).ToPointer()));
            }
        }

        internal unsafe static TManagedElement[] FromNative<TManagedElement, TElement, TSequence>
            (this ref TSequence nativeElementSeq,
             FromNativeDelegate<TManagedElement, TElement> fromNativeTranslation)
          where TManagedElement : class
          where TElement : unmanaged
          where TSequence : struct, INativeSequence<TSequence>
        {
            int length = nativeElementSeq.Length;
            // A zero-length sequence returns the shared empty array without calling the delegate.
            if (length == 0)
            {
                return Array.Empty<TManagedElement>();
            }

            TManagedElement[] result = new TManagedElement[length];
            for (int i = 0; i < length; i++)
            {
                // Managed results keep slot order, for example slot 2 becomes result[2].
                result[i] = fromNativeTranslation.Invoke(
                        ref Ref<TElement>.PtrToRef(nativeElementSeq.GetReference(i)));
            }

            return result;
        }
    }
}
