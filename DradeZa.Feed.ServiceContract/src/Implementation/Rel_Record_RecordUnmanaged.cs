/*
 * Holds the native form of a Rel_Record_Record sample: a RecordId and ParentRecordId pair of
 * required key strings with bound 60, plus the Source, StfTime and TimeCode structs. Both
 * conversions handle the ids before the keysOnly return. Initialize and Destroy forward their
 * flags to the nested structs.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.Utility;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Types.NativeInterface;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Native representation of <see cref="Rel_Record_Record"/> .
    /// </summary>
    public struct Rel_Record_RecordUnmanaged : INativeTopicType<Rel_Record_Record>
    {


        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Key strings with a bound of 60, wider than the 40 used for the ids of the other relation
        /// types.
        /// </summary>
        private NativeString RecordId;
        private NativeString ParentRecordId;
        /// <summary>
        /// Neither id is optional, so only a full destroy frees them.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            RecordId.Destroy();
            ParentRecordId.Destroy();
        }
        public void FromNative(Rel_Record_Record sample, bool keysOnly = false)
        {
            sample.RecordId = RecordId.FromNative();
            sample.ParentRecordId = ParentRecordId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            RecordId.Initialize(60, allocateMemory);
            ParentRecordId.Initialize(60, allocateMemory);
        }
        /// <summary>
        /// Both ids use length 60, the capacity Initialize gives them. The null checks run before
        /// the nested structs are touched, and keysOnly stops after the ids.
        /// </summary>
        public void ToNative(Rel_Record_Record sample, bool keysOnly = false)
        {
            if (sample.RecordId == null)
            {
                throw new ArgumentNullException("RecordId", "Non-optional string RecordId cannot be null.");
            }
            RecordId.ToNative(sample.RecordId, 60);
            if (sample.ParentRecordId == null)
            {
                throw new ArgumentNullException("ParentRecordId", "Non-optional string ParentRecordId cannot be null.");
            }
            ParentRecordId.ToNative(sample.ParentRecordId, 60);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }
}
