using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.Events
{
  /// <summary>
  /// This event is raised when the CompetitionDetailView msg the entities where saved.
  ///  Is used to update the treeview, etc.
  /// </summary>
  public class CompetitionSavedEvent : PubSubEvent<int>
  {
  }
}
