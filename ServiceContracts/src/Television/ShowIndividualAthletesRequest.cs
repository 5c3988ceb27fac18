/*
 * Pairs a result system code with a person identifier string.
 */
namespace ServiceContracts.Television
{
    public class ShowIndividualAthletesRequest
    {
        public string ResultSystemCode { get; set; }
        public string PersonIdentifier { get; set; }
    }
}
