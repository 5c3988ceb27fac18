/*
 * Wraps the couple data to save in its slimmer save form.
 */
namespace ServiceContracts.Athletes.Couples
{
    public class SaveCoupleRequest
    {
        public SaveCoupleDto Couple { get; set; }
    }
}
