namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used within the BarController to automate the status changes (enable/ disable) of Save and Refresh Buttons
  /// </summary>
  public class GlobalActionsSettings : PubSubEvent<ActionType>
  {
  }
}
