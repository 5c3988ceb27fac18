using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.Events
{
  /// <summary>
  ///   This event is used to notify sub views about shell close (closing the application)
  /// </summary>
  public class ShellClosedEvent : PubSubEvent<bool>
  {
  }
}
