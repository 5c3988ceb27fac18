/*
 * Builds the appendable dynamic type for BasePlace, a struct of two strings, and registers it with
 * the interpreted plugin base together with BasePlaceUnmanaged, using the non-public type variant.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{

    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;

    internal class BasePlacePlugin : InterpretedTypePlugin<BasePlace, BasePlaceUnmanaged>
    {

        internal BasePlacePlugin()
            : base("global::DradeZa.Feed.ServiceContract.BasePlace", false, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Place is required with bound 80, and CountryId is optional with bound 10; neither
            // carries the key flag, which matches the false passed to the base constructor.
            var members = new StructMember[]
            {
                new StructMember("Place", typeFactory.CreateString(80u), 0, false, false, false),
                new StructMember("CountryId", typeFactory.CreateString(10u), 1, false, false, true)
            };

            var globalContainerBuilder = typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BasePlace")
                .AddMembers(members);

            return supportFactory.CreateTypeWithAccessInfo<BasePlaceUnmanaged>(globalContainerBuilder);
        }

    }
}
