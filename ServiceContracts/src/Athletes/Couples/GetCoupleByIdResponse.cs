/*
 * Holds the one couple found, in its full CoupleDto form.
 */
namespace ServiceContracts.Athletes.Couples
{
    public class GetCoupleByIdResponse
    {
        public CoupleDto Couple { get; set; }
    }
}
