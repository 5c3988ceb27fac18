namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used to notify other sub views that are displayed on the MainWindow (while the TreeView stays
  ///   visible of a change within the treeview. The payload is a built in class for moving current state of the treeview
  ///   selection payload= SelectedCompetitionTreeViewItey
  /// </summary>
  public class TreeViewSelectionChangedEvent : PubSubEvent<SelectedCompetitionTreeItemChangedArgs>
  {
  }
}
