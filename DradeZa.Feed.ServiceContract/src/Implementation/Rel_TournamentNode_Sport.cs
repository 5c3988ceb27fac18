/*
 * Converts a Rel_TournamentNode_Sport sample between its managed form and a sequential native
 * struct, and builds the dynamic type used for registration. TournamentNodeId is bounded at 80 and
 * SportId at 10. These bounds appear in Initialize, ToNative and CreateDynamicType and must stay
 * equal. The keysOnly flag limits conversion to the two ID strings, and otherwise the three nested
 * structs are converted as well.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using System.Runtime.InteropServices;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// The fields follow member indices 0 to 4, so the struct layout and the type description stay
    /// aligned.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct Rel_TournamentNode_SportUnmanaged : INativeTopicType<Rel_TournamentNode_Sport>
    {
        private BaseSourceUnmanaged Source;

        private StfTimeUnmanaged StfTime;

        private QuamemexTimeCodeUnmanaged TimeCode;

        private NativeString TournamentNodeId;

        private NativeString SportId;

        /// <summary>
        /// The nested structs always get the flag. TournamentNodeId and SportId are freed only when
        /// optionalsOnly is false.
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
            SportId.Destroy();
        }

        /// <summary>
        /// The two IDs are read before the keysOnly return. A keys-only read therefore leaves
        /// Source, StfTime and TimeCode on the sample unchanged.
        /// </summary>
        public void FromNative(Rel_TournamentNode_Sport sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.SportId = SportId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }

        /// <summary>
        /// TournamentNodeId is initialized with bound 80 and SportId with bound 10, the same values
        /// used in ToNative and the member list.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            TournamentNodeId.Initialize(80, allocateMemory);
            SportId.Initialize(10, allocateMemory);
        }

        /// <summary>
        /// The null checks run in field order. For example, a call with TournamentNodeId "n1" and a
        /// null SportId writes "n1" and then throws. With keysOnly set, the method returns right
        /// after both IDs are written.
        /// </summary>
        public void ToNative(Rel_TournamentNode_Sport sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.SportId == null)
            {
                throw new ArgumentNullException("SportId", "Non-optional string SportId cannot be null.");
            }
            SportId.ToNative(sample.SportId, 10);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    #region Rel_TournamentNode_SportPlugin

    internal class Rel_TournamentNode_SportPlugin : InterpretedTypePlugin<Rel_TournamentNode_Sport, Rel_TournamentNode_SportUnmanaged>
    {
        internal Rel_TournamentNode_SportPlugin() : base("global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_Sport", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The fifth argument is true only for the two ID strings, which are exactly the fields
            // converted on the keysOnly paths.
            var membersRel_TournamentNode_Sport = new[]
                {
                    new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
                    , new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
                    , new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
                    , new StructMember("TournamentNodeId", factory.CreateString(80), 3, false, true, false)
                    , new StructMember("SportId", factory.CreateString(10), 4, false, true, false)
                };
            // Appendable extensibility allows new members only after index 4. They must be added
            // at the end of this array and of the struct.
            DynamicType localTypeSupport = tsFactory.CreateTypeWithAccessInfo<Rel_TournamentNode_SportUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::Rel_TournamentNode_Sport")
                .AddMembers(membersRel_TournamentNode_Sport));
            return localTypeSupport;
        }
    }

    #endregion
}
