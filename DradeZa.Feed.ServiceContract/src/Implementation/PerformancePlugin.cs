/*
 * Maps the Performance topic between its managed form and a native struct layout for the Renlarex
 * DDS runtime, and describes that layout as an appendable dynamic type. PerformanceUnmanaged
 * copies samples in both directions, prepares its members in Initialize and releases native memory
 * in Destroy. PerformancePlugin hands CreateDynamicType's result and both struct types to the
 * interpreted plugin base. The key is made of two strings, TournamentNodeId and ItemId, and both
 * are handled before the keysOnly check. TimeCode is optional here and is held in a managed
 * optional wrapper.
 */
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using System;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{

    public struct PerformanceUnmanaged : INativeTopicType<Performance>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        /// <summary>
        /// TimeCode is a NativeManagedOptional over QuamemexTimeCode because member 2 is declared
        /// optional, so its conversions go through the wrapper's generic methods.
        /// </summary>
        private NativeManagedOptional TimeCode;
        private NativeString TournamentNodeId;
        private NativeString ItemId;
        private NativeSeq CompetitorPerformances;

        /// <summary>
        /// Destroy the unmanaged, native memory types used by fields in this
        /// structure. This method must be invoked explicitly because .NET has
        /// no explicit destructors.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            // The optional TimeCode and the CompetitorPerformances sequence each receive
            // optionalsOnly and handle it themselves.
            TimeCode.Destroy<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(optionalsOnly);
            CompetitorPerformances.Destroy<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged>(optionalsOnly);
            // Only a full destroy goes on to free the two key strings.
            if (optionalsOnly)
            {
                return;
            }
            TournamentNodeId.Destroy();
            ItemId.Destroy();
        }

        public void FromNative(Performance sample, bool keysOnly = false)
        {
            // Both key strings are read before the keysOnly check, so a key-only read fills
            // TournamentNodeId and ItemId and nothing else.
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.ItemId = ItemId.FromNative();
            if (keysOnly)
            {
                return;
            }

            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            // TimeCode comes back through an out parameter into a local, which is then assigned to
            // sample.
            QuamemexTimeCode tmp_TimeCode;
            TimeCode.FromNative<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(out tmp_TimeCode);
            sample.TimeCode = tmp_TimeCode;
            // The sequence is copied in full, with false for its key-only flag.
            CompetitorPerformances.FromNative<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged>(sample.CompetitorPerformances, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Initialize leaves TimeCode alone; both keys get a bound of 80, and
            // CompetitorPerformances starts empty with maximum Int32.MaxValue.
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TournamentNodeId.Initialize(80, allocateMemory);
            ItemId.Initialize(80, allocateMemory);
            CompetitorPerformances.Initialize<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged>(0, Int32.MaxValue, allocateMemory);
        }

        public void ToNative(Performance sample, bool keysOnly = false)
        {
            // Each key is null-checked right before it is written, so a null ItemId throws after
            // TournamentNodeId has already been stored.
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }

            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.ItemId == null)
            {
                throw new ArgumentNullException("ItemId", "Non-optional string ItemId cannot be null.");
            }

            // The keysOnly return follows the second key, so key-only conversions write both parts
            // of the key.
            ItemId.ToNative(sample.ItemId, 80);
            if (keysOnly)
            {
                return;
            }

            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            // TimeCode is handed to the optional wrapper as it is, with no null check here.
            TimeCode.ToNative<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(sample.TimeCode);
            CompetitorPerformances.ToNative<BaseCompetitorPerformance, BaseCompetitorPerformanceUnmanaged>(sample.CompetitorPerformances, false);
        }
    }

    internal class PerformancePlugin : InterpretedTypePlugin<Performance, PerformanceUnmanaged>
    {
        internal PerformancePlugin() : base("global::DradeZa.Feed.ServiceContract.Performance", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember structMember_Source = new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_StfTime = new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            // TimeCode is the only optional member, and both key members, at indices 3 and 4, are
            // bounded to 80 characters.
            StructMember structMember_TimeCode = new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            StructMember structMember_TournamentNodeId = new StructMember("TournamentNodeId", factory.CreateString(80), 3, /* isPointer = */ false, /* isKey = */ true, /* isOptional = */ false);
            StructMember structMember_ItemId = new StructMember("ItemId", factory.CreateString(80), 4, /* isPointer = */ false, /* isKey = */ true, /* isOptional = */ false);
            StructMember structMember_CompetitorPerformances = new StructMember("CompetitorPerformances", support.CreateSequenceWithAccessInfo(factory, BaseCompetitorPerformanceSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 5, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            DynamicType dynamicType_Performance = support.CreateTypeWithAccessInfo<PerformanceUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::Performance").AddMembers(new[] { structMember_Source,structMember_StfTime,structMember_TimeCode,structMember_TournamentNodeId,structMember_ItemId,structMember_CompetitorPerformances, }));
            return dynamicType_Performance;
        }
    }
}
