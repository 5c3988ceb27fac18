namespace MelbeVex.Ui.Infrastructure.Events
{
    /// <summary>
    /// Tree level that is selected; None means nothing is selected.
    /// </summary>
    public enum TreeViewSelectionTypes
    {
        Competition,
        Category,
        Segment,
        None,
        // Asks every tree to load again (after a database change); no item is selected.
        ReInitAll,

        // Names the modules give the same levels.
        Empty = None,
        Organisation = Competition,
        CompetitionViewModel = Competition,
        Discipline = Category,
        SegmentsFolder = Category,
        SegmentViewModelFolder = Segment,
        DrawResult = Segment
    }
}
