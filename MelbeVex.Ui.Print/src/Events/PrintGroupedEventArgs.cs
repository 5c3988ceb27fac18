/*
 * Payload of PrintGroupedActionEvent, holding the competition, category and segment selected in
 * the tree plus the output group id. Any of the three selections may be null because they are
 * copied as they stand.
 */
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Print.Events
{
   public class PrintGroupedEventArgs
   {
      public CompetitionDto SelectedCompetition { get; set; }

      public CategoryDto SelectedCategory { get; set; }

      public SegmentDto SelectedSegment { get; set; }

      public int OutputGroupId { get; set; }
   }
}
