/*
 * Describes BaseRGBColor to the type-support library as an appendable struct of three ints and one
 * string bounded at 40 characters. It binds that description to BaseRGBColorUnmanaged and hands it
 * to the interpreted plugin base, so samples are converted through that struct.
 */
using Omg.Types;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    internal class BaseRGBColorPlugin : InterpretedTypePlugin<BaseRGBColor, BaseRGBColorUnmanaged> {
        internal BaseRGBColorPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseRGBColor", false, CreateDynamicType(false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            DynamicTypeFactory dynamicTypeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids 0 to 3 follow the field order of BaseRGBColorUnmanaged. The bound 40 on Name
            // must stay equal to the 40 that struct passes to Initialize and ToNative.
            StructMember[] ms = new StructMember[] {
            new StructMember("R", dynamicTypeFactory.GetPrimitiveType<int>(), 0, false, false, false),
            new StructMember("G", dynamicTypeFactory.GetPrimitiveType<int>(), 1, false, false, false),
            new StructMember("B", dynamicTypeFactory.GetPrimitiveType<int>(), 2, false, false, false),
            new StructMember("Name", dynamicTypeFactory.CreateString(40), 3, false, false, false)
            };

            DynamicType dt = tsFactory.CreateTypeWithAccessInfo<BaseRGBColorUnmanaged>(dynamicTypeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::BaseRGBColor").AddMembers(ms));
            return dt;
        }
    }
}
