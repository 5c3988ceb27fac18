/*
 * Converts a Rel_TournamentNode_Category sample between its managed object and a sequential native
 * struct, and builds the dynamic type the plugin registers. TournamentNodeId is bounded at 80 and
 * CategoryId at 40. These bounds appear in Initialize, ToNative and CreateDynamicType and must
 * match in all three. A keysOnly conversion moves only the two IDs, while a full conversion also
 * passes through Source, StfTime and TimeCode.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using System.Runtime.InteropServices;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// The declaration order follows member indices 0 to 4, so the native layout and the type
    /// description line up.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct Rel_TournamentNode_CategoryUnmanaged : INativeTopicType<Rel_TournamentNode_Category>
    {
        private BaseSourceUnmanaged Source;

        private StfTimeUnmanaged StfTime;

        private QuamemexTimeCodeUnmanaged TimeCode;

        private NativeString TournamentNodeId;

        private NativeString CategoryId;

        /// <summary>
        /// Nested structs always get the flag. The two non-optional strings are released only on a
        /// full destroy, because optionalsOnly=true returns early.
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
            CategoryId.Destroy();
        }

        /// <summary>
        /// Because the IDs come before the keysOnly return, a keys-only read sets TournamentNodeId
        /// and CategoryId and nothing else.
        /// </summary>
        public void FromNative(Rel_TournamentNode_Category sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();
            sample.CategoryId = CategoryId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
        }

        /// <summary>
        /// The bounds are 80 for TournamentNodeId and 40 for CategoryId, the same values as the
        /// ToNative calls and the CreateString members.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            TournamentNodeId.Initialize(80, allocateMemory);
            CategoryId.Initialize(40, allocateMemory);
        }

        /// <summary>
        /// Each ID is checked just before conversion. If CategoryId is null, the exception is
        /// thrown after TournamentNodeId has been written. The nested structs are converted only
        /// when keysOnly is false.
        /// </summary>
        public void ToNative(Rel_TournamentNode_Category sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }
            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
            if (sample.CategoryId == null)
            {
                throw new ArgumentNullException("CategoryId", "Non-optional string CategoryId cannot be null.");
            }
            CategoryId.ToNative(sample.CategoryId, 40);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
        }
    }

    #region Rel_TournamentNode_CategoryPlugin

    internal class Rel_TournamentNode_CategoryPlugin : InterpretedTypePlugin<Rel_TournamentNode_Category, Rel_TournamentNode_CategoryUnmanaged>
    {
        internal Rel_TournamentNode_CategoryPlugin() : base("global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_Category", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Only the two ID strings pass true as the fifth argument, matching the fields the
            // keysOnly paths convert.
            var membersRel_TournamentNode_Category = new[]
                {
                    new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
                    , new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
                    , new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
                    , new StructMember("TournamentNodeId", factory.CreateString(80), 3, false, true, false)
                    , new StructMember("CategoryId", factory.CreateString(40), 4, false, true, false)
                };
            // Appendable extensibility means new members may only follow index 4, in both this
            // array and the struct.
            DynamicType localTypeSupport = tsFactory.CreateTypeWithAccessInfo<Rel_TournamentNode_CategoryUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::Rel_TournamentNode_Category")
                .AddMembers(membersRel_TournamentNode_Category));
            return localTypeSupport;
        }
    }

    #endregion
}
