/*
 * Builds the dynamic type for BaseResult, an appendable struct of 25 members mixing bounded
 * strings, ints, bools, nested struct types and sequences of other types. Each nested and element
 * type comes from that type's Support.Instance.GetDynamicTypeInternal with the same isPublic flag,
 * so the whole tree follows one factory choice. The result is bound to BaseResultUnmanaged and
 * given to the interpreted plugin base.
 */
using Omg.Types;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    internal class BaseResultPlugin : InterpretedTypePlugin<BaseResult, BaseResultUnmanaged> {
        /// <summary>
        /// The second base argument is true here and for BaseSource, the two types that mark a key
        /// member; the types without a key pass false.
        /// </summary>
        internal BaseResultPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseResult", true, CreateDynamicType(false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            // isPublic selects which factory GetTypeFactory returns. The constructor passes false,
            // while a call with no argument uses true.
            DynamicTypeFactory dynamicTypeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids run 0 to 24 in declaration order. Of the three trailing flags, the middle one is
            // set only on Order, matching Id in BaseSource, which BaseSourceUnmanaged treats as
            // its key. The last flag is set on every member except RecordIndicators, Order,
            // JudgedElements, Details and the four bools. 2147483647 is int.MaxValue, the bound
            // given to all four sequences. Rank, Scoring and Timing embed whole struct types.
            StructMember[] ms = new StructMember[] {
            new StructMember("Rank", global::DradeZa.Feed.ServiceContract.BaseRankSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, true),
            new StructMember("Result", dynamicTypeFactory.CreateString(12), 1, false, false, true),
            new StructMember("Difference", dynamicTypeFactory.CreateString(12), 2, false, false, true),
            new StructMember("RecordIndicators", tsFactory.CreateSequenceWithAccessInfo(dynamicTypeFactory, global::DradeZa.Feed.ServiceContract.BaseRecordSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647), 3, false, false, false),
            new StructMember("QualificationMark", dynamicTypeFactory.CreateString(10), 4, false, false, true),
            new StructMember("IRM", dynamicTypeFactory.CreateString(10), 5, false, false, true),
            new StructMember("WLT", dynamicTypeFactory.CreateString(3), 6, false, false, true),
            new StructMember("ResultCode", dynamicTypeFactory.CreateString(10), 7, false, false, true),
            new StructMember("Movement", dynamicTypeFactory.GetPrimitiveType<int>(), 8, false, false, true),
            new StructMember("Order", dynamicTypeFactory.GetPrimitiveType<int>(), 9, false, true, false),
            new StructMember("PoolStanding", tsFactory.CreateSequenceWithAccessInfo(dynamicTypeFactory, global::DradeZa.Feed.ServiceContract.BasePoolSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647), 10, false, false, true),
            new StructMember("JudgedElements", tsFactory.CreateSequenceWithAccessInfo(dynamicTypeFactory, global::DradeZa.Feed.ServiceContract.BaseElementSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647), 11, false, false, false),
            new StructMember("IsDiscarded", dynamicTypeFactory.GetPrimitiveType<bool>(), 12, false, false, false),
            new StructMember("IsPending", dynamicTypeFactory.GetPrimitiveType<bool>(), 13, false, false, false),
            new StructMember("IsOnField", dynamicTypeFactory.GetPrimitiveType<bool>(), 14, false, false, false),
            new StructMember("IsCurrentGoalKeeper", dynamicTypeFactory.GetPrimitiveType<bool>(), 15, false, false, false),
            new StructMember("Arrive", dynamicTypeFactory.CreateString(10), 16, false, false, true),
            new StructMember("Penalty", dynamicTypeFactory.CreateString(10), 17, false, false, true),
            new StructMember("Value", dynamicTypeFactory.CreateString(12), 18, false, false, true),
            new StructMember("Speed", dynamicTypeFactory.CreateString(10), 19, false, false, true),
            new StructMember("Move", dynamicTypeFactory.CreateString(10), 20, false, false, true),
            new StructMember("Card", dynamicTypeFactory.CreateString(10), 21, false, false, true),
            new StructMember("Scoring", global::DradeZa.Feed.ServiceContract.BaseScoringSupport.Instance.GetDynamicTypeInternal(isPublic), 22, false, false, true),
            new StructMember("Timing", global::DradeZa.Feed.ServiceContract.BaseTimingSupport.Instance.GetDynamicTypeInternal(isPublic), 23, false, false, true),
            new StructMember("Details", tsFactory.CreateSequenceWithAccessInfo(dynamicTypeFactory, global::DradeZa.Feed.ServiceContract.BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), 2147483647), 24, false, false, false)
            };

            // With appendable extensibility, later versions may add members only at the end, so
            // new members take id 25 onward rather than being inserted.
            DynamicType dt = tsFactory.CreateTypeWithAccessInfo<BaseResultUnmanaged>(dynamicTypeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::BaseResult").AddMembers(ms));
            return dt;
        }
    }
}
