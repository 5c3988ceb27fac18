/*
 * Holds string keys for the settings screen's regions as constants; their values are copied into
 * callers at compile time, so changing one means rebuilding those callers.
 */
namespace MelbeVex.Ui.Infrastructure
{
    public class SettingsRegionNames
    {
        public const string ClubsProperties = "ClubsPropertyRegion";
        public const string NationsProperties = "NationsPropertyRegion";
        public const string SettingsGeneralRegion = "SettingsGeneralRegion";
        public const string ElementsOutputProperties = "ElementsOutputPropertyRegion";
        public const string SettingsOutputRegion = "SettingsOutputRegion";

        public const string NavigationRegion = "SettingsNavigationRegion";
        public const string Properties = "SettingsPropertyRegion";
    }
}
