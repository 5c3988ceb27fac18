/*
 * Pairs a result system code with the integer TopX value.
 */
namespace ServiceContracts.Television
{
    public class ShowTopXAthletesRequest
    {
        public string ResultSystemCode { get; set; }
        public int TopX { get; set; }
    }
}
