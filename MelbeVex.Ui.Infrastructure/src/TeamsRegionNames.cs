/*
 * Holds region name strings for the team screens: the tabs, biographies, additional-properties
 * areas and global actions, for both teams and team entries. Each value equals its constant's
 * name.
 */
namespace MelbeVex.Ui.Infrastructure
{
    public static class TeamsRegionNames
    {
        public const string TeamsTabRegion = "TeamsTabRegion";
        public const string TeamBiographyRegion = "TeamBiographyRegion";
        public const string TeamPropertiesAdditionalRegion = "TeamPropertiesAdditionalRegion";
        public const string TeamsGlobalActionsRegion = "TeamsGlobalActionsRegion";
        public const string TeamEntryBiographyRegion = "TeamEntryBiographyRegion";
        public const string TeamEntryPropertiesAdditionalRegion = "TeamEntryPropertiesAdditionalRegion";
        public const string TeamEntryTabRegion = "TeamEntryTabRegion";
    }
}
