/*
 * Defines BaseSplittedName as an appendable struct of three strings bounded at 30, built over
 * BaseSplittedNameUnmanaged. FirstName and InitialFirstName are optional and LastName is required.
 */
using Omg.Types;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    internal class BaseSplittedNamePlugin : InterpretedTypePlugin<BaseSplittedName, BaseSplittedNameUnmanaged> {
        internal BaseSplittedNamePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseSplittedName", false, CreateDynamicType(false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            DynamicTypeFactory dynamicTypeFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The last flag marks the two optional names. BaseSplittedNameUnmanaged matches this
            // by using the optional string calls for them and a null check only for LastName, with
            // the same bound of 30 in each call.
            StructMember[] ms = new StructMember[] {
            new StructMember("FirstName", dynamicTypeFactory.CreateString(30), 0, false, false, true),
            new StructMember("InitialFirstName", dynamicTypeFactory.CreateString(30), 1, false, false, true),
            new StructMember("LastName", dynamicTypeFactory.CreateString(30), 2, false, false, false)
            };

            DynamicType dt = tsFactory.CreateTypeWithAccessInfo<BaseSplittedNameUnmanaged>(dynamicTypeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::BaseSplittedName").AddMembers(ms));
            return dt;
        }
    }
}
