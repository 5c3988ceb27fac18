/*
 * Request carrying a single yes/no confirmation flag.
 */
namespace ServiceContracts.TechnicalPanel
{
    public class ConfirmationRequest: Request
    {
        public bool Confirmed { get; set; }
    }
}
