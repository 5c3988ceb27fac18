/*
 * Holds region name strings for the synchronized-team screens: the entry and team tabs, the
 * additional-properties areas and the global actions. Each value equals its constant's name, so
 * the constant and the literal string are interchangeable.
 */
namespace MelbeVex.Ui.Infrastructure
{
    public static class SynchronizedTeamsRegionNames
    {
        public const string SynchronizedTeamEntryPropertiesAdditionalRegion = "SynchronizedTeamEntryPropertiesAdditionalRegion";
        public const string SynchronizedTeamEntryTabRegion = "SynchronizedTeamEntryTabRegion";
        public const string SynchronizedTeamPropertiesAdditionalRegion = "SynchronizedTeamPropertiesAdditionalRegion";
        public const string SynchronizedTeamTabRegion = "SynchronizedTeamTabRegion";
        public const string SynchronizedTeamGlobalActionsRegion = "SynchronizedTeamGlobalActionsRegion";
    }
}
