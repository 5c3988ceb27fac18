/*
 * Converts a Rel_TournamentNode_Cup sample between its managed form and a sequential native
 * struct, and builds the dynamic type used by the plugin's base class. The layout is three nested
 * structs followed by TournamentNodeId, bounded at 80, and CupId, bounded at 40. These bounds are
 * repeated in Initialize, ToNative and the CreateString members. The keysOnly flag restricts
 * conversion to the two ID strings.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using System.Runtime.InteropServices;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// The field order matches member indices 0 to 4 in CreateDynamicType. The two must be changed
    /// together.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct Rel_TournamentNode_CupUnmanaged : INativeTopicType<Rel_TournamentNode_Cup>
    {
        private BaseSourceUnmanaged Source;

        private StfTimeUnmanaged StfTime;

        private QuamemexTimeCodeUnmanaged TimeCode;

        private NativeString TournamentNodeId;

        private NativeString CupId;

        /// <summary>
        /// The flag is always forwarded to the nested structs. TournamentNodeId and CupId are freed
        /// only when optionalsOnly is false.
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
            TournamentNodeId.Destroy();
            CupId.Destroy();
        }

        /// <summary>
        /// The two IDs are always read. Source, StfTime and TimeCode are filled only on a full
        /// read, so a keys-only read leaves them as they were on the sample.
        /// </summary>
        public void FromNative(Rel_TournamentNode_Cup sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.CupId = CupId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }

        /// <summary>
        /// TournamentNodeId gets 80 and CupId gets 40, the same bounds used by ToNative and the
        /// type description.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            TournamentNodeId.Initialize(80, allocateMemory);
            CupId.Initialize(40, allocateMemory);
        }

        /// <summary>
        /// The null checks happen in order. A null CupId throws after TournamentNodeId has already
        /// been converted. A keys-only write returns once both IDs are in place.
        /// </summary>
        public void ToNative(Rel_TournamentNode_Cup sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.CupId == null)
            {
                throw new ArgumentNullException("CupId", "Non-optional string CupId cannot be null.");
            }
            CupId.ToNative(sample.CupId, 40);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    #region Rel_TournamentNode_CupPlugin

    internal class Rel_TournamentNode_CupPlugin : InterpretedTypePlugin<Rel_TournamentNode_Cup, Rel_TournamentNode_CupUnmanaged>
    {
        internal Rel_TournamentNode_CupPlugin() : base("global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_Cup", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The fifth argument is true only for TournamentNodeId and CupId, the two fields
            // handled on the keysOnly paths.
            var membersRel_TournamentNode_Cup = new[]
                {
                    new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
                    , new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
                    , new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
                    , new StructMember("TournamentNodeId", factory.CreateString(80), 3, false, true, false)
                    , new StructMember("CupId", factory.CreateString(40), 4, false, true, false)
                };
            // Appendable extensibility means any new member has to follow index 4, both here and
            // in the struct.
            DynamicType localTypeSupport = tsFactory.CreateTypeWithAccessInfo<Rel_TournamentNode_CupUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::Rel_TournamentNode_Cup")
                .AddMembers(membersRel_TournamentNode_Cup));
            return localTypeSupport;
        }
    }

    #endregion
}
