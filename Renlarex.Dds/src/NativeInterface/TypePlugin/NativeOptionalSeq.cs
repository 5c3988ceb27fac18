using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Types;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Optional sequence held as a single pointer to a heap-allocated NativeSeq; a zero pointer
    /// means the member is absent, so the struct's layout must stay one pointer wide.
    /// </summary>
    public struct NativeOptionalSeq
    {
#pragma warning disable 0169, 0649
        // There must be 1 field here for the compile to succeed.
        private IntPtr data;
#pragma warning restore 0169, 0649

        private bool IsSet => data != IntPtr.Zero;

        /// <summary>
        /// Reinterprets the heap block as a NativeSeq; only valid while IsSet, since a zero pointer
        /// would yield a null reference.
        /// </summary>
        private unsafe ref NativeSeq Value => ref Unsafe.AsRef<NativeSeq>((void*) data);

        /// <summary>
        /// Allocates and initializes the native sequence only on first use; an already-set sequence
        /// is reused as is, with its existing maximum.
        /// </summary>
        void AllocateMemory<T>(int max, int absoluteMax, bool allocateMemory = true)
            where T : unmanaged
        {
            if (!IsSet)
            {
                // CheckResult runs before the pointer is used, so Initialize never receives a
                // failed allocation.
                data = GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(Unsafe.SizeOf<NativeSeq>()).CheckResult();
                Value.Initialize<T>(max, absoluteMax, allocateMemory);
            }
        }

        void AllocateMemory<TManaged, TUnmanaged>(int max, int absoluteMax, bool allocateMemory = true)
            where TUnmanaged : INativeTopicType<TManaged>
        {
            if (!IsSet)
            {
                data = GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(Unsafe.SizeOf<NativeSeq>()).CheckResult();
                Value.Initialize<TManaged, TUnmanaged>(max, absoluteMax, allocateMemory);
            }
        }

        /// <summary>
        /// The native sequence must be destroyed before its block is freed, and the pointer is
        /// cleared afterwards so a repeated call does nothing.
        /// </summary>
        void FreeMemory()
        {
            if (IsSet)
            {
                Value.Destroy(false);
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(data);
                data = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Element-typed variant so that Destroy can release memory owned by each element before
        /// the block is freed.
        /// </summary>
        void FreeMemory<TManaged, TUnmanaged>()
            where TUnmanaged : INativeTopicType<TManaged>
        {
            if (IsSet)
            {
                Value.Destroy<TManaged, TUnmanaged>(false);
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(data);
                data = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Free the memory of the sequence.
        /// Note! This function is incorrectly named. It does not initialize the sequence to default values!
        /// Its purpose is in sub-type serialization.
        /// </summary>
        public void Initialize()
        {
            FreeMemory();
        }
        /// <summary>
        /// Like the untyped Initialize, this only frees and marks the sequence absent.
        /// </summary>
        public void Initialize<TManaged, TUnmanaged>()
            where TUnmanaged : INativeTopicType<TManaged>
        {
            FreeMemory<TManaged, TUnmanaged>();
        }
        public void Destroy(bool a) => FreeMemory();
        public void Destroy<TManaged, TUnmanaged>(bool a)
            where TUnmanaged : INativeTopicType<TManaged>
                => FreeMemory<TManaged, TUnmanaged>();

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        /// <param name="elements">managed elements</param>
        public void ToNative<T>(T[] elements, int absoluteMax)
            where T : unmanaged
        {
            // null means this sequence is absent
            if (elements == null)
            {
                FreeMemory();
                return;
            }

            // Sizes a new sequence from the element count, e.g. 5 elements allocate a maximum of
            // 5, bounded by absoluteMax; a set sequence keeps its size.
            AllocateMemory<T>(elements.Length, absoluteMax);

            Value.ToNative(elements);
        }

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        /// <param name="list">managed elements</param>
        public void ToNative<T>(Sequence<T> list, int absoluteMax)
            where T : unmanaged
        {
            // null means this sequence is absent
            if (list == null)
            {
                FreeMemory();
                return;
            }

            // Only the used Size of the buffer counts, not its capacity.
            var span = list.GetBuffer();
            AllocateMemory<T>(span.Size, absoluteMax);

            Value.ToNative(list);
        }

        /// <summary>
        /// Native to managed conversion
        /// </summary>
        /// <param name="elements">managed elements</param>
        public void FromNative<T>(out T[] elements)
            where T : unmanaged
        {
            // An unset sequence means we have no managed elements
            if (!IsSet)
            {
                elements = null;
                return;
            }

            // The array is sized from the native count and then replaced by what Value.FromNative
            // returns, so callers must use the returned array.
            elements = new T[Value.Count];

            elements = Value.FromNative(elements);
        }

        /// <summary>
        /// Native to managed conversion
        /// </summary>
        /// <param name="list">managed elements</param>
        public void FromNative<T>(out Sequence<T> list)
            where T : unmanaged
        {
            // An unset sequence means we have no managed elements
            if (!IsSet)
            {
                list = null;
                return;
            }

            list = new Sequence<T>();

            Value.FromNative(list);
        }

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        /// <param name="elements">managed elements</param>
        public void ToNativeUtf8(char[] elements, int length, int absoluteMax)
        {
            // null means this sequence is absent
            if (elements == null)
            {
                FreeMemory();
                return;
            }

            // The maximum comes from length characters, not from the encoded byte count.
            AllocateMemory<byte>(length, absoluteMax);

            Value.ToNativeUtf8(elements, length);
        }

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        /// <param name="list">managed elements</param>
        public void ToNativeUtf8(Sequence<char> list, int absoluteMax)
        {
            // null means this sequence is absent
            if (list == null)
            {
                FreeMemory();
                return;
            }

            var span = list.GetBuffer();
            // Passes the backing buffer with its used size, so unused capacity beyond Size is not
            // encoded.
            ToNativeUtf8(span.Buffer, span.Size, absoluteMax);
        }

        /// <summary>
        /// Native to managed conversion
        /// </summary>
        /// <param name="elements">managed elements</param>
        public void FromNativeUtf8(out char[] elements)
        {
            // An unset sequence means we have no managed elements
            if (!IsSet)
            {
                elements = null;
                return;
            }

            // Sized by the native byte count; FromNativeUtf8 returns the array actually used,
            // which can differ when characters take several bytes.
            elements = new char[Value.Count];

            elements = Value.FromNativeUtf8(elements);
        }

        /// <summary>
        /// Native to managed conversion
        /// </summary>
        /// <param name="list">managed elements</param>
        public void FromNativeUtf8(out Sequence<char> list)
        {
            // An unset sequence means we have no managed elements
            if (!IsSet)
            {
                list = null;
                return;
            }

            list = new Sequence<char>();

            Value.FromNativeUtf8(list);
        }

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        /// <param name="managedList">managed elements</param>
        public void ToNative<TManaged, TUnmanaged>(IList<TManaged> managedList, int absoluteMax, bool keysOnly = false)
            where TUnmanaged : INativeTopicType<TManaged>
        {
            // null means this sequence is absent
            if (managedList == null)
            {
                FreeMemory<TManaged, TUnmanaged>();
                return;
            }

            // keysOnly is passed on so that only key members are converted when it is set.
            var length = managedList.Count;

            AllocateMemory<TManaged, TUnmanaged>(length, absoluteMax);

            Value.ToNative<TManaged, TUnmanaged>(managedList, keysOnly);
        }

        /// <summary>
        /// Native to managed conversion
        /// </summary>
        /// <param name="managedList">managed elements</param>
        public void FromNative<TManaged, TUnmanaged>(out Omg.Types.ISequence<TManaged> managedList, bool keysOnly = false)
            where TManaged : new()
            where TUnmanaged : INativeTopicType<TManaged>
        {
            // An unset sequence means we have no managed elements
            if (!IsSet)
            {
                managedList = null;
                return;
            }

            // A new list is created on each call, so a present but empty native sequence gives an
            // empty list, not null.
            managedList = new Sequence<TManaged>();

            Value.FromNative<TManaged, TUnmanaged>(managedList, keysOnly);
        }

    }
}
