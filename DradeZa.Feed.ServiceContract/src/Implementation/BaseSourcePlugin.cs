/*
 * Defines BaseSource as an appendable struct of an int Id and two required strings bounded at 5,
 * built over BaseSourceUnmanaged. It passes true as the second base argument, as BaseResult does.
 */
using Omg.Types;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    internal class BaseSourcePlugin : InterpretedTypePlugin<BaseSource, BaseSourceUnmanaged> {
        internal BaseSourcePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseSource", true, CreateDynamicType(false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            DynamicTypeFactory dynamicTypeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Id carries the middle flag, and BaseSourceUnmanaged copies only Id when keysOnly is
            // set. The bound of 5 on both strings must stay equal to the 5 that struct uses.
            StructMember[] ms = new StructMember[] {
            new StructMember("Id", dynamicTypeFactory.GetPrimitiveType<int>(), 0, false, true, false),
            new StructMember("DisciplineCode", dynamicTypeFactory.CreateString(5), 1, false, false, false),
            new StructMember("VenueCode", dynamicTypeFactory.CreateString(5), 2, false, false, false)
            };

            DynamicType dt = tsFactory.CreateTypeWithAccessInfo<BaseSourceUnmanaged>(dynamicTypeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::BaseSource").AddMembers(ms));
            return dt;
        }
    }
}
