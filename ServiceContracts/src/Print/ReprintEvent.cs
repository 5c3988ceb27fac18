/*
 * Prism pub/sub event whose subscribers receive a CreatePdfResponse as the payload.
 */
using Prism.Events;

namespace ServiceContracts.Print
{
    public class ReprintEvent : PubSubEvent<CreatePdfResponse>
    {
    }
}
