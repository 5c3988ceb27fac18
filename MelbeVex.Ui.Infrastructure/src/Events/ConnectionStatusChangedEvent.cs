namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used to communicate the connection status to connection status bar
  ///   Requires an instance of the ConnectionFrontendStateDto
  /// </summary>
  public class ConnectionStatusChangedEvent : PubSubEvent<ConnectionFrontendStateDto>
  {
  }
}
