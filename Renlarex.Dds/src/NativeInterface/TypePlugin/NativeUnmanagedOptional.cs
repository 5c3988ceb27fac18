/*
 * Stores an optional unmanaged value as a pointer to a heap block sized for its type, where a zero
 * pointer means the value is absent. ToNative allocates the block on the first value, writes into
 * it on each later value, and frees it when given null. FromNative copies the value back out, or
 * returns null when absent. Characters are stored as a single UTF-8 byte through the byte form of
 * these methods.
 */
using System;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;
using System.Runtime.CompilerServices;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public struct NativeUnmanagedOptional
    {
#pragma warning disable 0169, 0649
        // There must be 1 field here for the compile to succeed.
        private IntPtr value;
#pragma warning restore 0169, 0649

        bool IsSet => value != IntPtr.Zero;

        static int DataSize<T>() => Unsafe.SizeOf<T>();

        public void Initialize(bool allocatePointers, bool allocateMemory)
        {
            // we can do nothing here
            // must allocate lazily when we have a value to write
            value = IntPtr.Zero;
        }

        public void Destroy(bool a)
        {
            if (IsSet)
            {
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(value);
                value = IntPtr.Zero;
            }
        }

        public unsafe T? FromNative<T>()
            where T : unmanaged
        {
            // Unsafe.Read copies the value out, so the returned nullable does not refer to the
            // native block.
            return IsSet
                ? (T?)Unsafe.Read<T>(value.ToPointer())
                : null;
        }

        public void ToNative<T>(T? unmanagedData)
            where T : unmanaged
        {
            if (!IsSet)
            {
                if (unmanagedData.HasValue)
                {
                    // The block is sized for T on first allocation and reused after that, so later
                    // writes need the same T.
                    value = GlobalFunctions.RENLAREXOsapiHeap_allocateStructureFunc(DataSize<T>());
                }
            }
            else if (!unmanagedData.HasValue)
            {
                GlobalFunctions.RENLAREXOsapiHeap_freeStructureFunc(value);
                value = IntPtr.Zero;
            }

            if (unmanagedData.HasValue)
            {
                unsafe
                {
                    var a = (T*)value;
                    *a = unmanagedData.Value;
                }
            }
        }

        public void ToNativeChar(char? data)
        {
            byte? utf8 = null;
            if (data.HasValue)
            {
                utf8 = NativeChar.ToUtf8(data.Value);
            }
            ToNative(utf8);
        }

        public char? FromNativeChar()
        {
            // The stored value is read as one byte, matching the byte that ToNativeChar writes.
            var utf8 = FromNative<byte>();
            return utf8.HasValue
                ? (char?)NativeChar.FromUtf8(utf8.Value)
                : null;
        }
    }
}
