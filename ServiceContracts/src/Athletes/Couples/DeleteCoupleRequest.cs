/*
 * Names the couple to delete by its identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Couples
{
    public class DeleteCoupleRequest
    {
        public Identifier Couple { get; set; }
    }
}
