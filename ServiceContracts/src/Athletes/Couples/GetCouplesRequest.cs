/*
 * Asks for a list of couples, shaped by the given list options.
 */
namespace ServiceContracts.Athletes.Couples
{
    public class GetCouplesRequest
    {
        public ListOptionDto Options { get; set; }
    }
}
