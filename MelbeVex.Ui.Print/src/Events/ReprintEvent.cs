/*
 * Prism event that passes one CreatePdfResponse to its subscribers.
 */
using Prism.Events;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.Events
{
   public class ReprintEvent : PubSubEvent<CreatePdfResponse>
   {
   }
}
