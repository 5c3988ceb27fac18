/*
 * Returns the saved couple in its full CoupleDto form.
 */
namespace ServiceContracts.Athletes.Couples
{
    public class SaveCoupleResponse
    {
        public CoupleDto Couple { get; set; }
    }
}
