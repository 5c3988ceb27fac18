namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   Event is used to send requests for prints
  /// </summary>
  public class PrintActionEvent : PubSubEvent<PrintActionEventArgs>
  {
  }
}
