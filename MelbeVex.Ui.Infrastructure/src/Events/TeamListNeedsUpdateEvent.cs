/*
 * Prism event with an untyped object payload.
 */
using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.Events
{
  public class TeamListNeedsUpdateEvent : PubSubEvent<object>
  {
  }
}
