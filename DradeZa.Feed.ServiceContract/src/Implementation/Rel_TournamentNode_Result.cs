/*
 * Converts a Rel_TournamentNode_Result sample between its managed object and a sequential native
 * struct, and builds the dynamic type the plugin registers. TournamentNodeId is bounded at 80 and
 * ResultId at 100. Initialize, ToNative and CreateDynamicType each repeat these numbers and must
 * agree. A keysOnly call converts only the two IDs, and a full call also handles Source, StfTime
 * and TimeCode.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using System.Runtime.InteropServices;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// The declaration order is the same as member indices 0 to 4. Sequential layout turns that
    /// order into the native memory order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct Rel_TournamentNode_ResultUnmanaged : INativeTopicType<Rel_TournamentNode_Result>
    {
        private BaseSourceUnmanaged Source;

        private StfTimeUnmanaged StfTime;

        private QuamemexTimeCodeUnmanaged TimeCode;

        private NativeString TournamentNodeId;

        private NativeString ResultId;

        /// <summary>
        /// The nested structs receive the flag unchanged. The two ID strings are released only on a
        /// full destroy, because optionalsOnly=true returns before them.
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
            ResultId.Destroy();
        }

        /// <summary>
        /// The IDs are read ahead of the keysOnly check, so a keys-only read touches just
        /// TournamentNodeId and ResultId.
        /// </summary>
        public void FromNative(Rel_TournamentNode_Result sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.ResultId = ResultId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }

        /// <summary>
        /// The bounds are 80 and 100, matching the ToNative calls and the CreateString(80) and
        /// CreateString(100) members.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            TournamentNodeId.Initialize(80, allocateMemory);
            ResultId.Initialize(100, allocateMemory);
        }

        /// <summary>
        /// Each ID is validated just before it is written. A null ResultId throws after
        /// TournamentNodeId has been converted. The nested structs are written only when keysOnly
        /// is false.
        /// </summary>
        public void ToNative(Rel_TournamentNode_Result sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.ResultId == null)
            {
                throw new ArgumentNullException("ResultId", "Non-optional string ResultId cannot be null.");
            }
            ResultId.ToNative(sample.ResultId, 100);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    #region Rel_TournamentNode_ResultPlugin

    internal class Rel_TournamentNode_ResultPlugin : InterpretedTypePlugin<Rel_TournamentNode_Result, Rel_TournamentNode_ResultUnmanaged>
    {
        internal Rel_TournamentNode_ResultPlugin() : base("global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_Result", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Only the two ID strings pass true as the fifth argument. They are the fields the
            // keysOnly paths convert.
            var membersRel_TournamentNode_Result = new[]
                {
                    new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
                    , new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
                    , new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
                    , new StructMember("TournamentNodeId", factory.CreateString(80), 3, false, true, false)
                    , new StructMember("ResultId", factory.CreateString(100), 4, false, true, false)
                };
            // Appendable extensibility means new members must come after index 4, in this array
            // and in the struct alike.
            DynamicType localTypeSupport = tsFactory.CreateTypeWithAccessInfo<Rel_TournamentNode_ResultUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::Rel_TournamentNode_Result")
                .AddMembers(membersRel_TournamentNode_Result));
            return localTypeSupport;
        }
    }

    #endregion
}
