namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event requires navigation information -- Used to navigate the MainWindow tabs from other views (e.g. Select Segment and Navigate to Teams)
  /// </summary>
  public class NavigationInformation
  {
    /// <summary>
    /// Id of the view to show; it has to match an id the main window knows.
    /// </summary>
    public string TargetViewId { get; set; }
  }

  public class NavigationRequested : PubSubEvent<NavigationInformation>
  {
  }
}
