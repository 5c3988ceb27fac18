/*
 * Supplies WeatherReportTypeIdKind as an Extensible dynamic enum to an EnumTypePlugin built with
 * the non-public type factory. It has seven members, numbered from 0 (UNDEFINED) to 6 (LIVE).
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Support = DradeZa.Feed.ServiceContract.Implementation;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    internal class WeatherReportTypeIdKindPlugin : EnumTypePlugin
    {
        public WeatherReportTypeIdKindPlugin()
        : base(
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds a new enum type on each call. Callers that omit the argument get the public
        /// factory, while the plugin's constructor asks for false.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var tfactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var type = tfactory
                .BuildEnum()
                .WithName("DradeZa::Feed::ServiceContract::WeatherReportTypeIdKind")
                        .AddMember(new EnumMember("UNDEFINED", 0))
                        .AddMember(new EnumMember("CURRENT", 1))
                        .AddMember(new EnumMember("FORECAST_TIME", 2))
                        .AddMember(new EnumMember("FORECAST_DAY", 3))
                        .AddMember(new EnumMember("FORECAST_NIGHT", 4))
                        .AddMember(new EnumMember("FORECAST_GLOBAL", 5))
                        .AddMember(new EnumMember("LIVE", 6))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
            return type;
        }
    }
    #pragma warning restore 1591
}
