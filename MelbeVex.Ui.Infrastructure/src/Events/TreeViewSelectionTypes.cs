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
    }
}
