/*
 * Names the single couple to fetch by its identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Couples
{
    public class GetCoupleByIdRequest
    {
        public Identifier Couple { get; set; }
    }
}
