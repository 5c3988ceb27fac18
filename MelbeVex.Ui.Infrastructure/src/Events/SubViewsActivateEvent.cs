using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.Events
{
  /// <summary>
  ///   This event is used to notify sub views about activation (it was somehow difficult to get 
  ///   a subview into the correct state of activation when using the competition timeline)
  /// </summary>
  public class SubViewsActivateEvent : PubSubEvent<bool>
  {
  }
}
