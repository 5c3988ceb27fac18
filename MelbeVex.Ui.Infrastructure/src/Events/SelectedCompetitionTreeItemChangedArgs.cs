namespace MelbeVex.Ui.Infrastructure.Events
{
  using ServiceContracts.Events;
  using ServiceContracts.Events.Categories;
  using ServiceContracts.Events.Segments;

  /// <summary>
  /// Snapshot of the current tree selection; SelectedType says which Selected fields are filled.
  /// </summary>
  public class SelectedCompetitionTreeItemChangedArgs
  {
    /// <summary>
    /// When true, receivers update only the selection and do not reload the data.
    /// </summary>
    public bool OnlyRefreshSelection { get; set; }

    /// <summary>
    ///   This field is used for the drag drop handler - to align the selection
    /// </summary>
    public CategoryDto SelectedCategory { get; set; }

    public CompetitionDto SelectedCompetition { get; set; }

    public CompetitionSettingsDto SelectedCompetitionSettings { get; set; }

    public SegmentDto SelectedSegment { get; set; }

    public TreeViewSelectionTypes SelectedType { get; set; }
  }
}
