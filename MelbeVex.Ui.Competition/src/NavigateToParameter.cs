namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Parameter for navigations to views
    /// </summary>
    public enum NavigateToParameter
    {
        /// <summary>
        /// Navigate to edit view for entries
        /// </summary>
        EntryView,
        /// <summary>
        /// Navigate to edit view for starting Lists
        /// </summary>
        StartListView,
        /// <summary>
        /// Navigate to edit view for competitions
        /// </summary>
        CompetitionView,
        /// <summary>
        /// Navigate to edit view for officials
        /// </summary>
        OfficialsView
    }
}
