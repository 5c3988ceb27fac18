namespace MelbeVex.Ui.Infrastructure
{
    /// <summary>
    ///     Holds ODF specific regions.
    /// </summary>
    public static class OdfRegionNames
    {
        /// <summary>
        ///     Region for the export elements (i.e. buttons).
        /// </summary>
        public const string Export = nameof(Export) + "Region";
    }
}
