/*
 * Region name constants for competition officials, entries, people and segment officials, each
 * group with biography, tab and additional or properties regions. Values come from nameof and
 * equal the constant names, with one exception.
 */
namespace MelbeVex.Ui.Infrastructure
{
    /// <summary>
    ///     Holds names of ALL people (officials/entries) specific regions.
    /// </summary>
    public static class PeopleRegionNames
    {
        public const string CompetitionOfficialAdditionalRegion = nameof(CompetitionOfficialAdditionalRegion);
        public const string CompetitionOfficialBiographyRegion = nameof(CompetitionOfficialBiographyRegion);
        public const string CompetitionOfficialTabRegion = nameof(CompetitionOfficialTabRegion);

        public const string EntryBiographyRegion = nameof(EntryBiographyRegion);
        public const string EntryPropertiesAdditionalRegion = nameof(EntryPropertiesAdditionalRegion);
        public const string EntryTabRegion = nameof(EntryTabRegion);

        public const string PeopleBiographyRegion = nameof(PeopleBiographyRegion);
        /// <summary>
        /// Value is a literal that differs from the constant name (Action rather than Actions), so
        /// views naming this region by string must use this exact value.
        /// </summary>
        public const string PeopleGlobalActionsRegion = "PeopleGlobalActionRegion";
        public const string PeoplePropertiesAdditionalRegion = nameof(PeoplePropertiesAdditionalRegion);
        public const string PeopleTabRegion = nameof(PeopleTabRegion);

        public const string SegmentOfficialAdditionalRegion = nameof(SegmentOfficialAdditionalRegion);
        public const string SegmentOfficialBiographyRegion = nameof(SegmentOfficialBiographyRegion);
        public const string SegmentOfficialTabRegion = nameof(SegmentOfficialTabRegion);
    }
}
