/*
 * Converts Category samples between managed objects and the CategoryUnmanaged layout. CategoryId
 * and CategoryTypeId are each bounded to 40 characters, and the struct also holds a nested source,
 * time and time code plus an unbounded sequence of BaseCodeValue entries. ToNative and FromNative
 * both start with CategoryId and return right after it on a keys-only pass.
 */
using System;
using System.Runtime.InteropServices;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    [StructLayout(
        LayoutKind.Sequential, 
        Pack = 8)]
    public struct CategoryUnmanaged : INativeTopicType<Category>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        /// <summary>
        /// Unlike the optional TimeCode slot in BinaryUnmanaged and RealTimeUnmanaged, TimeCode
        /// here is held inline and is initialized, converted and destroyed in the same way as
        /// Source and StfTime.
        /// </summary>
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString CategoryId;
        private NativeString CategoryTypeId;
        private NativeSeq Codes;

        /// <summary>
        /// A partial release still reaches every nested struct and the Codes sequence, and the two
        /// id strings are freed only on a full release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Codes.Destroy<BaseCodeValue, BaseCodeValueUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            CategoryId.Destroy();
            CategoryTypeId.Destroy();

        }

        public void FromNative(Category sample, bool keysOnly = false)
        {
            // CategoryId is the only field read before the keysOnly return, so a keys-only read
            // fills just that field of the sample.
            sample.CategoryId = CategoryId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.CategoryTypeId = CategoryTypeId.FromNative();
            Codes.FromNative<BaseCodeValue, BaseCodeValueUnmanaged>(sample.Codes, false);

        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            CategoryId.Initialize(40, allocateMemory);
            CategoryTypeId.Initialize(40, allocateMemory);
            Codes.Initialize<BaseCodeValue, BaseCodeValueUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        public void ToNative(Category sample, bool keysOnly = false)
        {
            if (sample.CategoryId == null)
            {
                throw new ArgumentNullException(
                    "CategoryId", "Non-optional string CategoryId cannot be null.");
            }
            CategoryId.ToNative(sample.CategoryId, 40);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // CategoryTypeId is checked only after the nested members are written, so a null here
            // throws with CategoryId, Source, StfTime and TimeCode already converted.
            if (sample.CategoryTypeId == null)
            {
                throw new ArgumentNullException(
                    "CategoryTypeId", "Non-optional string CategoryTypeId cannot be null.");
            }
            CategoryTypeId.ToNative(sample.CategoryTypeId, 40);
            Codes.ToNative<BaseCodeValue, BaseCodeValueUnmanaged>(sample.Codes, false);

        }

    }
    
}
