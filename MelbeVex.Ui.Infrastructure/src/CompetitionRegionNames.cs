/*
 * Holds string keys for the competition screen's regions, each equal to its field name, so code
 * and markup that refer to a region must use the same text.
 */
namespace MelbeVex.Ui.Infrastructure
{
    /// <summary>
    /// The fields are static readonly rather than const, so they cannot appear in attribute
    /// arguments or switch case labels.
    /// </summary>
    public static class CompetitionRegionNames
    {
        /// <summary>
        /// The Entry, Official, StartList and Schedule areas each pair a main or properties region
        /// with an output region.
        /// </summary>
        public static readonly string CompetitionEntryMainRegion = "CompetitionEntryMainRegion";
        public static readonly string CompetitionEntryOutputRegion = "CompetitionEntryOutputRegion";
        public static readonly string CompetitionGlobalActionsItems = "CompetitionGlobalActionsItems";
        public static readonly string CompetitionScheduleGlobalActionsItems = "CompetitionScheduleGlobalActionsItems";
        public static readonly string CompetitionOfficialMainRegion = "CompetitionOfficialMainRegion";
        public static readonly string CompetitionOfficialOutputRegion = "CompetitionOfficialOutputRegion";
        public static readonly string CompetitionPropertiesRegion = "CompetitionPropertiesRegion";
        public static readonly string CompetitionSegmentFlexibleRegion = "CompetitionSegmentFlexibleRegion";
        public static readonly string CompetitionFlexibleRegion = "CompetitionFlexibleRegion";
        public static readonly string CompetitionStartListOutputRegion = "CompetitionStartListOutputRegion";
        public static readonly string CompetitionStartListRegion = "CompetitionStartListRegion";
        public static readonly string CompetitionSchedulePropertiesRegion = "CompetitionSchedulePropertiesRegion";
        public static readonly string CompetitionScheduleOutputRegion = "CompetitionScheduleOutputRegion";
    }
}
