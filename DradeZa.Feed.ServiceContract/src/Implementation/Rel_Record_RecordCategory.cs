/*
 * Converts a Rel_Record_RecordCategory sample between its managed object and a sequential native
 * struct, and builds the dynamic type that describes that struct. The native struct is prepared by
 * Initialize, filled by ToNative or read back by FromNative, and released by Destroy. The plugin
 * class passes the type name and the built DynamicType to its InterpretedTypePlugin base. RecordId
 * is bounded at 60 and RecordCategoryId at 40; each bound appears in Initialize, ToNative and
 * CreateDynamicType, so a change must be made in all three places.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using System.Runtime.InteropServices;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Sequential layout keeps the fields in declaration order, which matches member indices 0 to 4
    /// in CreateDynamicType. Reordering one side without the other makes the native layout and the
    /// type description disagree.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct Rel_Record_RecordCategoryUnmanaged : INativeTopicType<Rel_Record_RecordCategory>
    {
        private BaseSourceUnmanaged Source;

        private StfTimeUnmanaged StfTime;

        private QuamemexTimeCodeUnmanaged TimeCode;

        private NativeString RecordId;

        private NativeString RecordCategoryId;

        /// <summary>
        /// The nested structs always receive the flag and handle it themselves. The two ID strings
        /// are not optional, so they are freed only on a full destroy; optionalsOnly=true returns
        /// before reaching them.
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
            RecordCategoryId.Destroy();
        }

        /// <summary>
        /// The IDs are read before the keysOnly check, so a keys-only read fills just RecordId and
        /// RecordCategoryId and leaves Source, StfTime and TimeCode on the sample unchanged.
        /// </summary>
        public void FromNative(Rel_Record_RecordCategory sample, bool keysOnly = false)
        {
            sample.RecordId = RecordId.FromNative();
            sample.RecordCategoryId = RecordCategoryId.FromNative();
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
            RecordCategoryId.Initialize(40, allocateMemory);
        }

        /// <summary>
        /// Each ID is null-checked just before it is converted. A null RecordCategoryId therefore
        /// throws after RecordId has already been written into this struct. With keysOnly set, only
        /// the two IDs are written.
        /// </summary>
        public void ToNative(Rel_Record_RecordCategory sample, bool keysOnly = false)
        {
            if (sample.RecordId == null)
            {
                throw new ArgumentNullException("RecordId", "Non-optional string RecordId cannot be null.");
            }
            RecordId.ToNative(sample.RecordId, 60);
            if (sample.RecordCategoryId == null)
            {
                throw new ArgumentNullException("RecordCategoryId", "Non-optional string RecordCategoryId cannot be null.");
            }
            RecordCategoryId.ToNative(sample.RecordCategoryId, 40);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    #region Rel_Record_RecordCategoryPlugin

    internal class Rel_Record_RecordCategoryPlugin : InterpretedTypePlugin<Rel_Record_RecordCategory, Rel_Record_RecordCategoryUnmanaged>
    {
        /// <summary>
        /// The type description is built with isPublic=false, which selects the internal type
        /// factory.
        /// </summary>
        internal Rel_Record_RecordCategoryPlugin() : base("global::DradeZa.Feed.ServiceContract.Rel_Record_RecordCategory", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Nested members take their types from each support class with the same isPublic
            // value. Only the two ID strings pass true as the fifth argument, and they are the
            // same fields the keysOnly paths convert.
            var membersRel_Record_RecordCategory = new[]
                {
                    new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
                    , new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
                    , new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
                    , new StructMember("RecordId", factory.CreateString(60), 3, false, true, false)
                    , new StructMember("RecordCategoryId", factory.CreateString(40), 4, false, true, false)
                };
            // Appendable extensibility only allows new members after the last index. New fields
            // therefore go at the end of both this array and the struct.
            DynamicType localTypeSupport = tsFactory.CreateTypeWithAccessInfo<Rel_Record_RecordCategoryUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::Rel_Record_RecordCategory")
                .AddMembers(membersRel_Record_RecordCategory));
            return localTypeSupport;
        }
    }

    #endregion
}
