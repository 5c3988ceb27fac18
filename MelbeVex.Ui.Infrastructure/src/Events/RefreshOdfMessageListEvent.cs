namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   Refresh Odf-Messages list 
  /// </summary>
  public class RefreshOdfMessageListEvent : PubSubEvent<bool>
  {
  }
}
