/*
 * Builds the type-system description of BaseCompleteResult as an extensible struct with six
 * members and registers it against BaseCompleteResultUnmanaged. Start, Result and Medal, plus the
 * element types of the two sequences, are fetched from their own Support singletons. The
 * description is therefore assembled from those types' descriptions rather than redefined here.
 */
using Omg.Types;
using Omg.Types.ObjectModel;
using Omg.Types.ObjectModel.Typing;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class BaseCompleteResultPlugin
    : InterpretedTypePlugin<BaseCompleteResult, BaseCompleteResultUnmanaged>
    {

        /// <summary>
        /// The registered name uses the C# global:: form, while the struct built below is named in
        /// the :: scoped form. The type is built with isPublic false.
        /// </summary>
        internal BaseCompleteResultPlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.BaseCompleteResult", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var mgr = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids run 0 to 5 in the same order as the fields of BaseCompleteResultUnmanaged. Only
            // ParticipantId carries the true flag that lines up with key-only handling in the
            // native struct. No member sets the last flag, and every field here is converted
            // without the optional methods.
            var members = new[]
            {

                new StructMember(
                  "ParticipantId",
                  typeFactory.CreateString(40),
                  0,
                  false,
                  true,
                  false),

                new StructMember(
                  "Start",
                  BaseStartSupport.Instance.GetDynamicTypeInternal(isPublic),
                  1,
                  false,
                  false,
                  false),

                new StructMember(
                  "Result",
                  BaseResultSupport.Instance.GetDynamicTypeInternal(isPublic),
                  2,
                  false,
                  false,
                  false),

                new StructMember(
                  "Medal",
                  BaseCompleteResultMedalKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                  3,
                  false,
                  false,
                  false),

                new StructMember(
                  "Members",
                  mgr.CreateSequenceWithAccessInfo(typeFactory, BaseTeamMembersDetailedResultSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue),
                  4,
                  false,
                  false,
                  false),

                new StructMember(
                  "Details",
                  mgr.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue),
                  5,
                  false,
                  false,
                  false),
            };

            // In XTypes terms, Extensible means members may be appended at the end of the struct
            // while readers of the shorter type can still match it.
            var dynamicType =
                mgr.CreateTypeWithAccessInfo<BaseCompleteResultUnmanaged>(
                    typeFactory
                        .BuildStruct()
                        .WithExtensibility(ExtensibilityKind.Extensible)
                        .WithName(
                            "DradeZa::Feed::ServiceContract::BaseCompleteResult")
                        .AddMembers(members));

            return dynamicType;
        }

    }

}
