/*
 * Prism event and its argument class, which hand a single PrintTable to subscribers.
 */
using Prism.Events;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.Events
{
   public class RefreshReportHistoryEvent : PubSubEvent<RefreshReportHistoryEventArgs>
   {
   }

   public class RefreshReportHistoryEventArgs
   {
      public PrintTable PrintTable { get; set; }
   }
}
