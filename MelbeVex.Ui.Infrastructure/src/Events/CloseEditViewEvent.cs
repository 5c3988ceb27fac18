/*
 * Prism event with a boolean payload, used for closing an edit view.
 */
using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.Events
{
  public class CloseEditViewEvent : PubSubEvent<bool>
  {
  }
}
