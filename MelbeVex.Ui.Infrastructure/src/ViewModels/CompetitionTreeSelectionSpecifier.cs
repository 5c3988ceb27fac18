using System;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    /// <summary>
    /// A flags enum, so values can be combined, as in Competition | Segment = 5.
    /// </summary>
    [Flags]
    public enum CompetitionTreeSelectionSpecifier
    {
        None = 0,
        Competition = 1,
        Category = 2,
        Segment = 4,
        /// <summary>
        /// All is its own bit (8), not the union of the others, so a value holding only All doesn't
        /// contain the Competition flag.
        /// </summary>
        All = 8,

        // Combinations the screens ask for.
        CompetitionCategorySegment = Competition | Category | Segment,
        /// <summary>
        /// Entries: competitions and their categories in the single tree.
        /// </summary>
        CompetitionsSingleOnly = Competition | Category,
        /// <summary>
        /// Entries: only the competitions in the team tree.
        /// </summary>
        /// <summary>
        /// Officials: competitions, the segment folders of categories, and segments.
        /// </summary>
        SegmentsAllCategoriesOrSegmentType = Competition | Category | Segment,
    }
}
