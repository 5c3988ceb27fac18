/*
 * Copies a BaseCodeValue sample between its managed object and an unmanaged layout of two bounded
 * native strings, Code and Value. ToNative fills the native strings from a sample and FromNative
 * reads them back. Initialize gives each string its bound, and Destroy releases them. Code is the
 * only field handled when keysOnly is set.
 */
using System;
using Omg.Types;
using Omg.Types.ObjectModel;
using Omg.Types.ObjectModel.Typing;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseCodeValueUnmanaged
    : INativeTopicType<BaseCodeValue>
    {

        private NativeString Code;
        private NativeString Value;

        /// <summary>
        /// With optionalsOnly set nothing is released, because both strings are non-optional.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            if (optionalsOnly) {
                return;
            }

            Code.Destroy();
            Value.Destroy();
        }

        public void FromNative(BaseCodeValue sample, bool keysOnly = false)
        {
            sample.Code = Code.FromNative();

            if (keysOnly) {
                return;
            }

            sample.Value = Value.FromNative();
        }

        /// <summary>
        /// Bounds 20 and 80 match the string bounds declared for Code and Value in
        /// BaseCodeValuePlugin.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Code.Initialize(
                20,
                allocateMemory);
            Value.Initialize(
                80,
                allocateMemory);
        }

        public void ToNative(BaseCodeValue sample, bool keysOnly = false)
        {

            // Null is rejected before anything is written, so even a key-only write needs a Code.
            if (sample.Code == null) {
                throw new ArgumentNullException("Code", "Non-optional string Code cannot be null.");
            }
            Code.ToNative(
                sample.Code,
                20);

            if (keysOnly) {
                return;
            }

            if (sample.Value == null) {
                throw new ArgumentNullException("Value", "Non-optional string Value cannot be null.");
            }
            Value.ToNative(
                sample.Value,
                80);
        }
    }
}
