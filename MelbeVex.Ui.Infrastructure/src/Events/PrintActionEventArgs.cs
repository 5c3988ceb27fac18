/*
 * Payload of a print request: the action type, copy count, target table, reopen and distribute
 * flags, and the competition, category, segment, competitor, group or index the print applies to.
 */
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Infrastructure.Events
{
  public class PrintActionEventArgs
  {
    public PrintActionType ActionType { get; set; }
    public int CompetitorId { get; set; }
    public bool Distribute { get; set; }
    public int GroupId { get; set; }
    public int NumberOfCopies { get; set; }
    public int PrintIndex { get; set; }
    public PrintTable PrintTable { get; set; }
    public bool ReOpen { get; set; }
    public CategoryDto SelectedCategory { get; set; }
    public CompetitionDto SelectedCompetition { get; set; }
    public SegmentDto SelectedSegment { get; set; }
  }
}
