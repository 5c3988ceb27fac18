/*
 * Holds the list of couples in full CoupleDto form.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.Couples
{
    public class GetCouplesResponse
    {
        public IList<CoupleDto> Couples { get; set; }
    }
}
