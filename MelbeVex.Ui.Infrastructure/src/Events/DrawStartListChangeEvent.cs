namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;
  using ServiceContracts.Publisher;

  /// <summary>
  ///   This event is published when the user changes anything within the DrawStartList (Changes dto provides details).
  /// </summary>
  public class DrawStartListChangeEvent : PubSubEvent<DrawStartListChanges>
  {
  }
}
