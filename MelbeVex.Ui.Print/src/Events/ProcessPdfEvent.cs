using Prism.Events;
using ServiceContracts.Print;
using System.Collections.Generic;

namespace MelbeVex.Ui.Print.Events
{
   /// <summary>
   /// Zur Bearbeitung der Create Pdf Response.
   /// </summary>
   public class ProcessPdfEvent : PubSubEvent<IList<CreatePdfResponse>>
   {
   }
}
