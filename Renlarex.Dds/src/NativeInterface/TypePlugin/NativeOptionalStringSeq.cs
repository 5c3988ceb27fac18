/*
 * Holds an optional string sequence as a pointer to a heap-allocated NativeStringSeq, where a zero
 * pointer means the member is absent. ToNative allocates and initializes the sequence on the first
 * non-null list, reuses it on later calls, and frees it when given null. FromNative returns null
 * for an absent member, or a new Sequence<string> filled from native memory. Destroy and
 * Initialize both release the sequence, which puts the struct back in the absent state.
 */
using System;
using System.Runtime.CompilerServices;
using Omg.Types;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Types;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public struct NativeOptionalStringSeq
    {
#pragma warning disable 0169, 0649
        // There must be 1 field here for the compile to succeed.
        private IntPtr data;
#pragma warning restore 0169, 0649

        private bool IsSet => data != IntPtr.Zero;

        /// <summary>
        /// Reinterprets data as a reference to the NativeStringSeq it points to. This is only valid
        /// while IsSet is true, so each use comes after an IsSet check or a fresh allocation.
        /// </summary>
        private unsafe ref NativeStringSeq Value => ref Unsafe.AsRef<NativeStringSeq>((void*) data);

        private void AllocateMemory(int max, int absoluteMax, int maxStrLen, bool allocateMemory = true)
        {
            if (!IsSet)
            {
                data = GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(Unsafe.SizeOf<NativeStringSeq>()).CheckResult();
                Value.Initialize(max, absoluteMax, maxStrLen, allocateMemory);
            }
        }

        private void FreeMemory()
        {
            if (IsSet)
            {
                Value.Destroy();
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(data);
                // Zeroing the pointer marks the member absent, so a repeated FreeMemory does
                // nothing and the next ToNative allocates afresh.
                data = IntPtr.Zero;
            }
        }

        public void Destroy() => FreeMemory();
        
        public void Initialize() => FreeMemory();

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        public void ToNative(ISequence<string> managedList, int absoluteMax, int maxStrLen)
        {
            // null means this sequence is absent
            if (managedList == null)
            {
                FreeMemory();
                return;
            }

            var length = managedList.Count;

            // Allocates only when nothing is held yet. An existing sequence keeps its first
            // maximum, and NativeStringSeq.ToNative grows its length for a longer list.
            AllocateMemory(length, absoluteMax, maxStrLen);

            Value.ToNative(managedList, maxStrLen);
        }

        /// <summary>
        /// Native to managed conversion
        /// </summary>
        /// <param name="managedList">managed elements</param>
        public void FromNative(out ISequence<string> managedList)
        {
            // An unset sequence means we have no managed elements
            if (!IsSet)
            {
                managedList = null;
                return;
            }

            managedList = new Sequence<string>();

            Value.FromNative(managedList);
        }
    }
}
