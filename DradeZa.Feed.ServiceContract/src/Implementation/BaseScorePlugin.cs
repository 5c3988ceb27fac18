/*
 * Defines BaseScore as an appendable struct of two required strings, Home and Away, each bounded
 * at 10, built over BaseScoreUnmanaged. BaseScoring's plugin embeds this type through
 * BaseScoreSupport.
 */
using Omg.Types;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    internal class BaseScorePlugin : InterpretedTypePlugin<BaseScore, BaseScoreUnmanaged> {
        internal BaseScorePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseScore", false, CreateDynamicType(false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            DynamicTypeFactory dynamicTypeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Every flag is false, so neither string is a key or optional, which matches the null
            // checks in BaseScoreUnmanaged.ToNative.
            StructMember[] ms = new StructMember[] {
            new StructMember("Home", dynamicTypeFactory.CreateString(10), 0, false, false, false),
            new StructMember("Away", dynamicTypeFactory.CreateString(10), 1, false, false, false)
            };

            DynamicType dt = tsFactory.CreateTypeWithAccessInfo<BaseScoreUnmanaged>(dynamicTypeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::BaseScore").AddMembers(ms));
            return dt;
        }
    }
}
