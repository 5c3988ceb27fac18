namespace MelbeVex.Ui.Infrastructure
{
    /// <summary>
    ///     Holds names of Prism regions.
    /// </summary>
    public static class RegionNames
    {
        /// <summary>
        ///     Window title, not visible, but used for app title.
        /// </summary>
        public const string Branding = nameof(Branding) + "Region";

        /// <summary>
        ///     Competition tree
        /// </summary>
        public const string CompetitionTree = nameof(CompetitionTree) + "Region";

        /// <summary>
        ///     Connections, used to show connection indicator status/events
        /// </summary>
        public const string Connections = "Global" + nameof(Connections) + "Region";

        /// <summary>
        ///     Compact version of the connections
        /// </summary>
        public const string ConnectionsCompact = "GlobalConnectionsCompactRegion";

        /// <summary>
        ///     Buttons for operations like save/cancel
        /// </summary>
        public const string GlobalActions = nameof(GlobalActions) + "Region";

        /// <summary>
        ///     Header, to show page specific descriptions (e.g. overview, results)
        /// </summary>
        public const string Header = nameof(Header) + "Region";

        /// <summary>
        ///     Main content area for site specific contents
        /// </summary>
        public const string MainArea = nameof(MainArea) + "Region";

        /// <summary>
        ///     Left side area with navigation
        /// </summary>
        public const string Navigation = nameof(Navigation) + "Region";
    }
}
