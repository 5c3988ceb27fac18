using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.Events
{
  /// <summary>
  ///   This event is used to disable/ enable the toolbar within the associated edit views.
  /// </summary>
  public class EditStatusChangedEvent : PubSubEvent<bool>
  {
  }
}
