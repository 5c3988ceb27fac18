/*
 * Defines BaseRunningTime as an appendable struct of four strings bound to
 * BaseRunningTimeUnmanaged. Time is required with a bound of 12, and RealTime (12),
 * ReferenceIntermediate (10) and GapTime (10) are optional.
 */
using Omg.Types;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    internal class BaseRunningTimePlugin : InterpretedTypePlugin<BaseRunningTime, BaseRunningTimeUnmanaged> {
        internal BaseRunningTimePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseRunningTime", false, CreateDynamicType(false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            DynamicTypeFactory dynamicTypeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The last flag is false only on Time, which matches BaseRunningTimeUnmanaged reading
            // Time with FromNative and the other three with FromNativeOptional. Each bound here
            // equals the one that struct passes.
            StructMember[] ms = new StructMember[] {
            new StructMember("Time", dynamicTypeFactory.CreateString(12), 0, false, false, false),
            new StructMember("RealTime", dynamicTypeFactory.CreateString(12), 1, false, false, true),
            new StructMember("ReferenceIntermediate", dynamicTypeFactory.CreateString(10), 2, false, false, true),
            new StructMember("GapTime", dynamicTypeFactory.CreateString(10), 3, false, false, true)
            };

            DynamicType dt = tsFactory.CreateTypeWithAccessInfo<BaseRunningTimeUnmanaged>(dynamicTypeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::BaseRunningTime").AddMembers(ms));
            return dt;
        }
    }
}
