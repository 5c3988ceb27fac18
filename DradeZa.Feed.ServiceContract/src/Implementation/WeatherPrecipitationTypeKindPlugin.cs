/*
 * Supplies the three-member WeatherPrecipitationTypeKind enum (UNDEFINED 0, RAIN 1, SNOW 2) as an
 * Extensible dynamic type to an EnumTypePlugin. The constructor builds it from the non-public
 * factory.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Support = DradeZa.Feed.ServiceContract.Implementation;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    internal class WeatherPrecipitationTypeKindPlugin : EnumTypePlugin
    {
        public WeatherPrecipitationTypeKindPlugin()
        : base(
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// isPublic selects between the public and non-public type factories. The constructor
        /// passes false, while other callers get true by default.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var tfactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var type = tfactory
                .BuildEnum()
                .WithName("DradeZa::Feed::ServiceContract::WeatherPrecipitationTypeKind")
                        .AddMember(new EnumMember("UNDEFINED", 0))
                        .AddMember(new EnumMember("RAIN", 1))
                        .AddMember(new EnumMember("SNOW", 2))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
            return type;
        }
    }
    #pragma warning restore 1591
}
