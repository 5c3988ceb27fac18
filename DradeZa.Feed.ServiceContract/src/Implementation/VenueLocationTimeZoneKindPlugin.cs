/*
 * Defines the dynamic enum type for VenueLocationTimeZoneKind and wraps it in an EnumTypePlugin.
 * The constructor builds the type from the non-public type factory. CreateDynamicType can also be
 * called with isPublic true to get the public variant. The enum has 140 members whose values run
 * without gaps from UNDEFINED at 0 to LINE_ISLANDS_STANDARD_TIME at 139. Its extensibility is
 * Extensible, as for the struct types in this namespace.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Support = DradeZa.Feed.ServiceContract.Implementation;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// Holds only the type description. Value handling is left to the EnumTypePlugin base, which
    /// receives the built type in the constructor.
    /// </summary>
    internal class VenueLocationTimeZoneKindPlugin : EnumTypePlugin
    {
        /// <summary>
        /// Passes CreateDynamicType(false), so the plugin always uses the non-public type factory.
        /// </summary>
        public VenueLocationTimeZoneKindPlugin()
        : base(
            CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds the enum anew on every call from the factory chosen by isPublic. Nothing is
        /// cached in this class.
        /// </summary>
        internal static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The factory comes from the shared ServiceEnvironment instance, and isPublic picks
            // which of its factories is used.
            var tfactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Values are explicit and consecutive, 0 through 139. A new member needs an unused
            // value such as 140. Renumbering an existing member changes the integer this type
            // assigns to that name.
            var type = tfactory
                .BuildEnum()
                .WithName("DradeZa::Feed::ServiceContract::VenueLocationTimeZoneKind")
                        .AddMember(new EnumMember("UNDEFINED", 0))
                        .AddMember(new EnumMember("DATELINE_STANDARD_TIME", 1))
                        .AddMember(new EnumMember("UTC_M11", 2))
                        .AddMember(new EnumMember("ALEUTIAN_STANDARD_TIME", 3))
                        .AddMember(new EnumMember("HAWAIIAN_STANDARD_TIME", 4))
                        .AddMember(new EnumMember("MARQUESAS_STANDARD_TIME", 5))
                        .AddMember(new EnumMember("ALASKAN_STANDARD_TIME", 6))
                        .AddMember(new EnumMember("UTC_M09", 7))
                        .AddMember(new EnumMember("PACIFIC_STANDARD_TIME_MEXICO", 8))
                        .AddMember(new EnumMember("UTC_M08", 9))
                        .AddMember(new EnumMember("PACIFIC_STANDARD_TIME", 10))
                        .AddMember(new EnumMember("US_MOUNTAIN_STANDARD_TIME", 11))
                        .AddMember(new EnumMember("MOUNTAIN_STANDARD_TIME_MEXICO", 12))
                        .AddMember(new EnumMember("MOUNTAIN_STANDARD_TIME", 13))
                        .AddMember(new EnumMember("CENTRAL_AMERICA_STANDARD_TIME", 14))
                        .AddMember(new EnumMember("CENTRAL_STANDARD_TIME", 15))
                        .AddMember(new EnumMember("EASTER_ISLAND_STANDARD_TIME", 16))
                        .AddMember(new EnumMember("CENTRAL_STANDARD_TIME_MEXICO", 17))
                        .AddMember(new EnumMember("CANADA_CENTRAL_STANDARD_TIME", 18))
                        .AddMember(new EnumMember("SA_PACIFIC_STANDARD_TIME", 19))
                        .AddMember(new EnumMember("EASTERN_STANDARD_TIME_MEXICO", 20))
                        .AddMember(new EnumMember("EASTERN_STANDARD_TIME", 21))
                        .AddMember(new EnumMember("HAITI_STANDARD_TIME", 22))
                        .AddMember(new EnumMember("CUBA_STANDARD_TIME", 23))
                        .AddMember(new EnumMember("US_EASTERN_STANDARD_TIME", 24))
                        .AddMember(new EnumMember("TURKS_AND_CAICOS_STANDARD_TIME", 25))
                        .AddMember(new EnumMember("PARAGUAY_STANDARD_TIME", 26))
                        .AddMember(new EnumMember("ATLANTIC_STANDARD_TIME", 27))
                        .AddMember(new EnumMember("VENEZUELA_STANDARD_TIME", 28))
                        .AddMember(new EnumMember("CENTRAL_BRAZILIAN_STANDARD_TIME", 29))
                        .AddMember(new EnumMember("SA_WESTERN_STANDARD_TIME", 30))
                        .AddMember(new EnumMember("PACIFIC_SA_STANDARD_TIME", 31))
                        .AddMember(new EnumMember("NEWFOUNDLAND_STANDARD_TIME", 32))
                        .AddMember(new EnumMember("TOCANTINS_STANDARD_TIME", 33))
                        .AddMember(new EnumMember("E_SOUTH_AMERICA_STANDARD_TIME", 34))
                        .AddMember(new EnumMember("SA_EASTERN_STANDARD_TIME", 35))
                        .AddMember(new EnumMember("ARGENTINA_STANDARD_TIME", 36))
                        .AddMember(new EnumMember("GREENLAND_STANDARD_TIME", 37))
                        .AddMember(new EnumMember("MONTEVIDEO_STANDARD_TIME", 38))
                        .AddMember(new EnumMember("MAGALLANES_STANDARD_TIME", 39))
                        .AddMember(new EnumMember("SAINT_PIERRE_STANDARD_TIME", 40))
                        .AddMember(new EnumMember("BAHIA_STANDARD_TIME", 41))
                        .AddMember(new EnumMember("UTC_M02", 42))
                        .AddMember(new EnumMember("MID_ATLANTIC_STANDARD_TIME", 43))
                        .AddMember(new EnumMember("AZORES_STANDARD_TIME", 44))
                        .AddMember(new EnumMember("CAPE_VERDE_STANDARD_TIME", 45))
                        .AddMember(new EnumMember("UTC", 46))
                        .AddMember(new EnumMember("GMT_STANDARD_TIME", 47))
                        .AddMember(new EnumMember("GREENWICH_STANDARD_TIME", 48))
                        .AddMember(new EnumMember("SAO_TOME_STANDARD_TIME", 49))
                        .AddMember(new EnumMember("MOROCCO_STANDARD_TIME", 50))
                        .AddMember(new EnumMember("W_EUROPE_STANDARD_TIME", 51))
                        .AddMember(new EnumMember("CENTRAL_EUROPE_STANDARD_TIME", 52))
                        .AddMember(new EnumMember("ROMANCE_STANDARD_TIME", 53))
                        .AddMember(new EnumMember("CENTRAL_EUROPEAN_STANDARD_TIME", 54))
                        .AddMember(new EnumMember("W_CENTRAL_AFRICA_STANDARD_TIME", 55))
                        .AddMember(new EnumMember("JORDAN_STANDARD_TIME", 56))
                        .AddMember(new EnumMember("GTB_STANDARD_TIME", 57))
                        .AddMember(new EnumMember("MIDDLE_EAST_STANDARD_TIME", 58))
                        .AddMember(new EnumMember("EGYPT_STANDARD_TIME", 59))
                        .AddMember(new EnumMember("E_EUROPE_STANDARD_TIME", 60))
                        .AddMember(new EnumMember("SYRIA_STANDARD_TIME", 61))
                        .AddMember(new EnumMember("WEST_BANK_STANDARD_TIME", 62))
                        .AddMember(new EnumMember("SOUTH_AFRICA_STANDARD_TIME", 63))
                        .AddMember(new EnumMember("FLE_STANDARD_TIME", 64))
                        .AddMember(new EnumMember("ISRAEL_STANDARD_TIME", 65))
                        .AddMember(new EnumMember("KALININGRAD_STANDARD_TIME", 66))
                        .AddMember(new EnumMember("SUDAN_STANDARD_TIME", 67))
                        .AddMember(new EnumMember("LIBYA_STANDARD_TIME", 68))
                        .AddMember(new EnumMember("NAMIBIA_STANDARD_TIME", 69))
                        .AddMember(new EnumMember("ARABIC_STANDARD_TIME", 70))
                        .AddMember(new EnumMember("TURKEY_STANDARD_TIME", 71))
                        .AddMember(new EnumMember("ARAB_STANDARD_TIME", 72))
                        .AddMember(new EnumMember("BELARUS_STANDARD_TIME", 73))
                        .AddMember(new EnumMember("RUSSIAN_STANDARD_TIME", 74))
                        .AddMember(new EnumMember("E_AFRICA_STANDARD_TIME", 75))
                        .AddMember(new EnumMember("IRAN_STANDARD_TIME", 76))
                        .AddMember(new EnumMember("ARABIAN_STANDARD_TIME", 77))
                        .AddMember(new EnumMember("ASTRAKHAN_STANDARD_TIME", 78))
                        .AddMember(new EnumMember("AZERBAIJAN_STANDARD_TIME", 79))
                        .AddMember(new EnumMember("RUSSIA_TIME_ZONE_3", 80))
                        .AddMember(new EnumMember("MAURITIUS_STANDARD_TIME", 81))
                        .AddMember(new EnumMember("SARATOV_STANDARD_TIME", 82))
                        .AddMember(new EnumMember("GEORGIAN_STANDARD_TIME", 83))
                        .AddMember(new EnumMember("VOLGOGRAD_STANDARD_TIME", 84))
                        .AddMember(new EnumMember("CAUCASUS_STANDARD_TIME", 85))
                        .AddMember(new EnumMember("AFGHANISTAN_STANDARD_TIME", 86))
                        .AddMember(new EnumMember("WEST_ASIA_STANDARD_TIME", 87))
                        .AddMember(new EnumMember("EKATERINBURG_STANDARD_TIME", 88))
                        .AddMember(new EnumMember("PAKISTAN_STANDARD_TIME", 89))
                        .AddMember(new EnumMember("QYZYLORDA_STANDARD_TIME", 90))
                        .AddMember(new EnumMember("INDIA_STANDARD_TIME", 91))
                        .AddMember(new EnumMember("SRI_LANKA_STANDARD_TIME", 92))
                        .AddMember(new EnumMember("NEPAL_STANDARD_TIME", 93))
                        .AddMember(new EnumMember("CENTRAL_ASIA_STANDARD_TIME", 94))
                        .AddMember(new EnumMember("BANGLADESH_STANDARD_TIME", 95))
                        .AddMember(new EnumMember("OMSK_STANDARD_TIME", 96))
                        .AddMember(new EnumMember("MYANMAR_STANDARD_TIME", 97))
                        .AddMember(new EnumMember("SE_ASIA_STANDARD_TIME", 98))
                        .AddMember(new EnumMember("ALTAI_STANDARD_TIME", 99))
                        .AddMember(new EnumMember("W_MONGOLIA_STANDARD_TIME", 100))
                        .AddMember(new EnumMember("NORTH_ASIA_STANDARD_TIME", 101))
                        .AddMember(new EnumMember("N_CENTRAL_ASIA_STANDARD_TIME", 102))
                        .AddMember(new EnumMember("TOMSK_STANDARD_TIME", 103))
                        .AddMember(new EnumMember("CHINA_STANDARD_TIME", 104))
                        .AddMember(new EnumMember("NORTH_ASIA_EAST_STANDARD_TIME", 105))
                        .AddMember(new EnumMember("SINGAPORE_STANDARD_TIME", 106))
                        .AddMember(new EnumMember("W_AUSTRALIA_STANDARD_TIME", 107))
                        .AddMember(new EnumMember("TAIPEI_STANDARD_TIME", 108))
                        .AddMember(new EnumMember("ULAANBAATAR_STANDARD_TIME", 109))
                        .AddMember(new EnumMember("AUS_CENTRAL_W_STANDARD_TIME", 110))
                        .AddMember(new EnumMember("TRANSBAIKAL_STANDARD_TIME", 111))
                        .AddMember(new EnumMember("TOKYO_STANDARD_TIME", 112))
                        .AddMember(new EnumMember("NORTH_KOREA_STANDARD_TIME", 113))
                        .AddMember(new EnumMember("KOREA_STANDARD_TIME", 114))
                        .AddMember(new EnumMember("YAKUTSK_STANDARD_TIME", 115))
                        .AddMember(new EnumMember("CEN_AUSTRALIA_STANDARD_TIME", 116))
                        .AddMember(new EnumMember("AUS_CENTRAL_STANDARD_TIME", 117))
                        .AddMember(new EnumMember("E_AUSTRALIA_STANDARD_TIME", 118))
                        .AddMember(new EnumMember("AUS_EASTERN_STANDARD_TIME", 119))
                        .AddMember(new EnumMember("WEST_PACIFIC_STANDARD_TIME", 120))
                        .AddMember(new EnumMember("TASMANIA_STANDARD_TIME", 121))
                        .AddMember(new EnumMember("VLADIVOSTOK_STANDARD_TIME", 122))
                        .AddMember(new EnumMember("LORD_HOWE_STANDARD_TIME", 123))
                        .AddMember(new EnumMember("BOUGAINVILLE_STANDARD_TIME", 124))
                        .AddMember(new EnumMember("RUSSIA_TIME_ZONE_10", 125))
                        .AddMember(new EnumMember("MAGADAN_STANDARD_TIME", 126))
                        .AddMember(new EnumMember("NORFOLK_STANDARD_TIME", 127))
                        .AddMember(new EnumMember("SAKHALIN_STANDARD_TIME", 128))
                        .AddMember(new EnumMember("CENTRAL_PACIFIC_STANDARD_TIME", 129))
                        .AddMember(new EnumMember("RUSSIA_TIME_ZONE_11", 130))
                        .AddMember(new EnumMember("NEW_ZEALAND_STANDARD_TIME", 131))
                        .AddMember(new EnumMember("UTC_P12", 132))
                        .AddMember(new EnumMember("FIJI_STANDARD_TIME", 133))
                        .AddMember(new EnumMember("KAMCHATKA_STANDARD_TIME", 134))
                        .AddMember(new EnumMember("CHATHAM_ISLANDS_STANDARD_TIME", 135))
                        .AddMember(new EnumMember("UTC_P13", 136))
                        .AddMember(new EnumMember("TONGA_STANDARD_TIME", 137))
                        .AddMember(new EnumMember("SAMOA_STANDARD_TIME", 138))
                        .AddMember(new EnumMember("LINE_ISLANDS_STANDARD_TIME", 139))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
            // Returns the type produced by Create after the Extensible setting has been applied.
            return type;
        }
    }
    #pragma warning restore 1591
}
