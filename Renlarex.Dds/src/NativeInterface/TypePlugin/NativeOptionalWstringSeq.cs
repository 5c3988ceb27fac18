using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Omg.Types;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Types;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Represents an optional <see cref="NativeWstringSeq"/>
    /// </summary>
    /// <remarks>Instances of this class must not be garbage collected, as
    /// the native memory will be leaked</remarks>
    public struct NativeOptionalWstringSeq
    {
        /// <summary>
        /// Null means the optional is unset, and otherwise it points to a heap-allocated
        /// NativeWstringSeq that this struct owns.
        /// </summary>
        private IntPtr data;

        private bool IsSet => this.data != IntPtr.Zero;

        private unsafe ref NativeWstringSeq Value => ref Unsafe.AsRef<NativeWstringSeq>((void*)this.data);

        private void AllocateMemory(
            int max,
            int absoluteMax,
            int maxStrLen,
            bool allocateMemory)
        {
            // An existing allocation is kept, so later calls reuse it, and the max, absoluteMax
            // and maxStrLen given here apply only the first time.
            if (!this.IsSet)
            {
                this.data = ReturnCode.CheckResult(
                    GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(Unsafe.SizeOf<NativeWstringSeq>()));
                this.Value.Initialize(max, absoluteMax, maxStrLen, allocateMemory);
            }
        }

        private void FreeMemory()
        {
            if (this.IsSet)
            {
                // The sequence's inner buffers are released before its holding structure, because
                // freeing the holder first would lose the pointer to them.
                this.Value.Destroy();
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(this.data);
                // The pointer is cleared so repeated Destroy or Initialize calls do nothing.
                this.data = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Destroy the instance, freeing its allocated memory
        /// </summary>
        public void Destroy()
        {
            this.FreeMemory();
        }

        /// <summary>
        /// Initialize this instance to its zero value
        /// </summary>
        public void Initialize()
        {
            // The zero value of an optional is unset, so any prior content is released.
            this.FreeMemory();
        }

        /// <summary>
        /// Marshal a managed sequence to native
        /// </summary>
        /// <param name="managedList">Sequence to marshal</param>
        /// <param name="absoluteMax">Maximum absolute length for the sequence</param>
        /// <param name="maxStrLen">Maximum length for the strings</param>
        public void ToNative(
            ISequence<string> managedList,
            int absoluteMax,
            int maxStrLen)
        {
            // A null managed list maps to an unset optional, and any native memory is released.
            if (managedList == null)
            {
                this.FreeMemory();
                return;
            }

            var length = managedList.Count;
            // The initial maximum equals the current list length, and ensure_length grows it later
            // up to absoluteMax.
            this.AllocateMemory(length, absoluteMax, maxStrLen, true);
            this.Value.ToNative(
                managedList,
                maxStrLen);
        }

        /// <summary>
        /// Marshal a native optional to managed
        /// </summary>
        /// <param name="managedList">Output marshaled managed sequence</param>
        public void FromNative(
            out ISequence<string> managedList)
        {
            if (!this.IsSet)
            {
                managedList = null;
                return;
            }

            // A set optional always yields a non-null list, even when the native sequence is
            // empty.
            managedList = new Sequence<string>();

            this.Value.FromNative(
                managedList);
        }
    }
}
