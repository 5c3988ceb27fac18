/*
 * Prism pub/sub event carrying a PrintTable, which may be null, to its subscribers.
 */
using Prism.Events;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.Events
{
   public class PdfGenerationDoneEvent : PubSubEvent<PrintTable?>
   {
   }
}
