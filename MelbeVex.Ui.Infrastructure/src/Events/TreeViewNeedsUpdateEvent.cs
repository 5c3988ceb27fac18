/*
 * Prism event with the same tree selection payload type as TreeViewSelectionChangedEvent.
 */
using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.Events
{
  public class TreeViewNeedsUpdateEvent : PubSubEvent<SelectedCompetitionTreeItemChangedArgs>
  {
  }
}
