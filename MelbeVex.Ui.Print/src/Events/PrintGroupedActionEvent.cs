/*
 * Prism event that OutputSection publishes to ask for every output of a group to be printed.
 */
using Prism.Events;

namespace MelbeVex.Ui.Print.Events
{
   public class PrintGroupedActionEvent : PubSubEvent<PrintGroupedEventArgs>
   {
   }
}
