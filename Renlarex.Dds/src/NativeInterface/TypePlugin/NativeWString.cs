/*
 * Wraps a pointer to a null-terminated UTF-16 string in native memory, which the DDS wide-string
 * functions allocate and free. ToNative copies a managed string's characters in and appends a
 * 16-bit zero. Before that, it reallocates when the bound is Int32.MaxValue and rejects strings
 * longer than the bound. FromNative reads the string back up to the terminator. The Optional
 * variants map a zero pointer to an absent member.
 */
using System;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;
using System.Runtime.CompilerServices;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public struct NativeWstring
    {
#pragma warning disable 0169, 0649
        // There must be 1 field here for the compile to succeed.
        private IntPtr data;
#pragma warning restore 0169, 0649

        internal bool IsSet => data != IntPtr.Zero;

        // We cannot have a default constructor

        public void Initialize(int size, bool allocateMemory)
        {
            if (allocateMemory)
            {
                data = GlobalFunctions.DDS_Wstring_alloc((uint)size).CheckResult();
            }
            else
            {
                if (data != IntPtr.Zero)
                {
                    unsafe
                    {
                        // Without allocation, an existing buffer is reset to an empty string by
                        // writing the terminator into its first character.
                        var a = (char*)data;
                        *a = '\0';
                    }
                }
            }
        }

        public void Destroy()
        {
            if (IsSet)
            {
                GlobalFunctions.DDS_Wstring_free(data);
                data = IntPtr.Zero;
            }
        }

        public unsafe string FromNative()
        {
            // The String constructor reads characters until the first zero, so the buffer must be
            // terminated.
            return new String((char*)data);
        }

        public string FromNativeOptional()
        {
            if (!IsSet)
            {
                return null;
            }

            return FromNative();
        }

        public unsafe void ToNative(string managedData, int maxLength)
        {
            if (managedData == null)
            {
                throw new ArgumentNullException("serialization failure: string cannot be null");
            }

            // If the sequence has infinite size we have to resize it
            if (maxLength == Int32.MaxValue)
            {
                // The size is in bytes, two per UTF-16 unit plus a terminator: "abc" needs (3 + 1)
                // * 2 = 8.
                RENLAREXOsapiHeap.reallocateArray(ref data, (managedData.Length + 1) * 2).CheckResult();
            }

            if (managedData.Length > maxLength)
            {
                throw new ArgumentException($"serialization failure: string length exceeds maximum ({maxLength})");
            }

            fixed (char* sourcePtr = managedData)
            {
                // Copies Length * 2 bytes and then writes the terminator at index Length, so the
                // buffer must hold Length + 1 characters.
                Unsafe.CopyBlock((void*)data, (void*)sourcePtr, (uint)(managedData.Length * 2));
                ((Int16*)data)[managedData.Length] = 0;
            }
        }

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        /// <param name="managedData">managed elements</param>
        public void ToNativeOptional(string managedData, int maxLength)
        {
            // A null managed string means that this member is absent
            if (!IsSet)
            {
                // initialize the sequence if we need to
                if (managedData != null && maxLength != Int32.MaxValue)
                {
                    // A bounded string is allocated once at its maximum and reused. An unbounded
                    // one is left to the reallocation in ToNative.
                    Initialize(maxLength, true);
                }
            }
            else if (managedData == null)
            {
                // A null value while a buffer is held frees it, which leaves the member absent.
                Destroy();
            }

            if (managedData != null)
            {
                ToNative(managedData, maxLength);
            }
        }

    }
}
