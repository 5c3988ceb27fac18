/*
 * Defines BaseScoring as an appendable struct of seven required members, built over
 * BaseScoringUnmanaged: three ints, two nested BaseScore structs and two strings bounded at 12.
 */
using Omg.Types;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    internal class BaseScoringPlugin : InterpretedTypePlugin<BaseScoring, BaseScoringUnmanaged> {
        internal BaseScoringPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseScoring", false, CreateDynamicType(false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            DynamicTypeFactory dynamicTypeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // None of the seven members sets any trailing flag, so none is a key or optional.
            // LeadScore and RunScore take the BaseScore type from BaseScoreSupport with the same
            // isPublic flag. BaseScoringUnmanaged stores them as BaseScoreUnmanaged fields at the
            // matching positions.
            StructMember[] ms = new StructMember[] {
            new StructMember("Lead", dynamicTypeFactory.GetPrimitiveType<int>(), 0, false, false, false),
            new StructMember("LeadScore", global::DradeZa.Feed.ServiceContract.BaseScoreSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
            new StructMember("LeadTime", dynamicTypeFactory.GetPrimitiveType<int>(), 2, false, false, false),
            new StructMember("ScoringRun", dynamicTypeFactory.GetPrimitiveType<int>(), 3, false, false, false),
            new StructMember("RunScore", global::DradeZa.Feed.ServiceContract.BaseScoreSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false),
            new StructMember("RunTime", dynamicTypeFactory.CreateString(12), 5, false, false, false),
            new StructMember("TimeNoScore", dynamicTypeFactory.CreateString(12), 6, false, false, false)
            };

            DynamicType dt = tsFactory.CreateTypeWithAccessInfo<BaseScoringUnmanaged>(dynamicTypeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::BaseScoring").AddMembers(ms));
            return dt;
        }
    }
}
