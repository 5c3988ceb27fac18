/*
 * Asks for the element groups of a competitor given by kind and int id.
 */
namespace ServiceContracts.Athletes.PerformanceDetails
{
    public class GetElementGroupsRequest
    {
        public CompetitorType CompetitorType { get; set; }
        public int Identifier { get; set; }
    }
}
