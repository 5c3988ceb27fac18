/*
 * Region name constants for couple views; nameof makes each value equal its own identifier, so
 * names used elsewhere match the constant names exactly.
 */
namespace MelbeVex.Ui.Infrastructure
{
    /// <summary>
    ///     Holds names of ALL couples & dance specific regions.
    /// </summary>
    public static class CoupleRegionNames
    {
        public const string CoupleEntriesAdditionalRegion = nameof(CoupleEntriesAdditionalRegion);

        public const string CoupleEntriesTabRegion = nameof(CoupleEntriesTabRegion);

        public const string CoupleGlobalActionsRegion = nameof(CoupleGlobalActionsRegion);

        public const string CouplePropertiesAdditionalRegion = nameof(CouplePropertiesAdditionalRegion);

        public const string CoupleTabRegion = nameof(CoupleTabRegion);
    }
}
