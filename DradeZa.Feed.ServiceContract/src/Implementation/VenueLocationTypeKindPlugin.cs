/*
 * Builds the dynamic enum type for VenueLocationTypeKind and hands it to EnumTypePlugin through
 * the constructor, using the non-public factory. It has ten members from UNDEFINED at 0 to
 * WEATHERPOINT at 9.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Support = DradeZa.Feed.ServiceContract.Implementation;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    internal class VenueLocationTypeKindPlugin : EnumTypePlugin
    {
        /// <summary>
        /// Always builds the type with isPublic false.
        /// </summary>
        public VenueLocationTypeKindPlugin()
        : base(
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Each call creates the enum anew from the factory chosen by isPublic. Values are explicit
        /// and consecutive, so an added member would take 10.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var tfactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var type = tfactory
                .BuildEnum()
                .WithName("DradeZa::Feed::ServiceContract::VenueLocationTypeKind")
                        .AddMember(new EnumMember("UNDEFINED", 0))
                        .AddMember(new EnumMember("VENUE", 1))
                        .AddMember(new EnumMember("LOCATION", 2))
                        .AddMember(new EnumMember("POINT", 3))
                        .AddMember(new EnumMember("COURSE", 4))
                        .AddMember(new EnumMember("PROFILE", 5))
                        .AddMember(new EnumMember("CITY", 6))
                        .AddMember(new EnumMember("CLUSTER", 7))
                        .AddMember(new EnumMember("REGION", 8))
                        .AddMember(new EnumMember("WEATHERPOINT", 9))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
            return type;
        }
    }
    #pragma warning restore 1591
}
