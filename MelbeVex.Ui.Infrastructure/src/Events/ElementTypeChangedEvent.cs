/*
 * Prism event with no payload; subscribers receive only the notification itself.
 */
using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.Events
{
  public class ElementTypeChangedEvent : PubSubEvent
  {
    
  }
}
