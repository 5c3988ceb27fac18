/*
 * Converts a team entry and its members' detailed results between BaseTeamMembersDetailedResult
 * and its unmanaged struct, and defines the matching dynamic type. ParticipantId is the only
 * member with the fifth StructMember argument set. It is handled first, so keys-only reads and
 * writes stop right after it. Start and Result are embedded unmanaged structs whose own Destroy,
 * Initialize, FromNative and ToNative are called in step with this struct's. Two enums are copied
 * as plain values, and Members and Details are unbounded sequences.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.TypeInfo;
using Renlarex.Types.Dynamic;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseTeamMembersDetailedResultUnmanaged : INativeTopicType <BaseTeamMembersDetailedResult>
    {
        NativeString ParticipantId;
        /// <summary>
        /// The enums are stored by value, so they need no allocation or release and do not appear
        /// in Destroy.
        /// </summary>
        BaseTeamMembersDetailedResultParticipantTypeKind ParticipantType;
        /// <summary>
        /// Start and Result are held inline, so their own Destroy and Initialize are called with
        /// the same flags this struct receives.
        /// </summary>
        BaseStartUnmanaged Start;
        BaseResultUnmanaged Result;
        BaseCompleteResultMedalKind Medal;
        NativeSeq Members;
        NativeSeq Details;
    
        public void Destroy(bool optionalsOnly)
        {
    
            Start.Destroy(optionalsOnly);
            Result.Destroy(optionalsOnly);
            Members.Destroy<BaseDetailedResult, BaseDetailedResultUnmanaged >(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged >(optionalsOnly);
            // The nested structs and sequences are released in both modes; ParticipantId is
            // released only on a full destroy.
            if (optionalsOnly)
            {
                return;
            }

            ParticipantId.Destroy();

        }
        
        public void FromNative(BaseTeamMembersDetailedResult sample, bool keysOnly = false)
        {

            sample.ParticipantId = ParticipantId.FromNative();
            if (keysOnly)
            {
                return;
            }

            sample.ParticipantType = ParticipantType;
            // keysOnly is always false at this point because of the return above, so Start and
            // Result are read in full.
            Start.FromNative(sample.Start, keysOnly);
            Result.FromNative(sample.Result, keysOnly);
            sample.Medal = Medal;
            Members.FromNative< BaseDetailedResult, BaseDetailedResultUnmanaged >(sample.Members, false);
            Details.FromNative< BaseExtension, BaseExtensionUnmanaged >(sample.Details, false);

        }
        
        
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            ParticipantId.Initialize(40, allocateMemory);
            // Both enums start at UNDEFINED, so a struct that is initialized but never written
            // reads back with that value.
            ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.UNDEFINED;
            Start.Initialize(allocatePointers, allocateMemory);
            Result.Initialize(allocatePointers, allocateMemory);
            Medal = BaseCompleteResultMedalKind.UNDEFINED;
            Members.Initialize< BaseDetailedResult, BaseDetailedResultUnmanaged >(0, Int32.MaxValue, allocateMemory);
            Details.Initialize< BaseExtension, BaseExtensionUnmanaged >(0, Int32.MaxValue, allocateMemory);

        }
        
        public void ToNative(BaseTeamMembersDetailedResult sample, bool keysOnly = false)
        {
            // The null check comes before any field is written, so a null ParticipantId throws
            // with the unmanaged struct unchanged.
            if (sample.ParticipantId == null)
            {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }

            ParticipantId.ToNative(sample.ParticipantId, 40);
            if (keysOnly)
            {
                return;
            }

            ParticipantType = sample.ParticipantType;
            // As in FromNative, keysOnly is always false here, so the nested structs are written
            // in full.
            Start.ToNative(sample.Start, keysOnly);
            Result.ToNative(sample.Result, keysOnly);
            Medal = sample.Medal;
            Members.ToNative< BaseDetailedResult, BaseDetailedResultUnmanaged >(sample.Members, false);
            Details.ToNative< BaseExtension, BaseExtensionUnmanaged >(sample.Details, false);

        }
    }

    internal class BaseTeamMembersDetailedResultPlugin : InterpretedTypePlugin<BaseTeamMembersDetailedResult, BaseTeamMembersDetailedResultUnmanaged>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal BaseTeamMembersDetailedResultPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseTeamMembersDetailedResult", true, CreateDynamicType(false))
        {
        }
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] members = new StructMember[]
            {
                new StructMember("ParticipantId", typeFactory.CreateString(40), 0, false, true, false),
                new StructMember("ParticipantType", BaseTeamMembersDetailedResultParticipantTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember("Start", BaseStartSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new StructMember("Result", BaseResultSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, false),
                new StructMember("Medal", BaseCompleteResultMedalKindSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false),
                new StructMember("Members", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseDetailedResultSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 5, false, false, false),
                new StructMember("Details", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 6, false, false, false)
            };

            DynamicType type = supportFactory.CreateTypeWithAccessInfo<BaseTeamMembersDetailedResultUnmanaged>(
                typeFactory.BuildStruct()
                         .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                         .WithName("DradeZa::Feed::ServiceContract::BaseTeamMembersDetailedResult")
                         .AddMembers(members));
            return type;
        }
    }
}
