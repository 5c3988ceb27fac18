namespace MelbeVex.Ui.Infrastructure.Events
{
  using Microsoft.AspNetCore.SignalR.Client;

  /// <summary>
  ///   This contract represents the actual state of the connection on the front-end
  /// </summary>
  public class ConnectionFrontendStateDto
  {
    /// <summary>
    /// Names the connection this state belongs to.
    /// </summary>
    public string ConnectionName { get; set; }

    /// <summary>
    /// Holds the SignalR client state at the moment the event is published.
    /// </summary>
    public HubConnectionState ConnectionState { get; set; }
  }
}
