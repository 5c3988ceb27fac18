/*
 * Returns a competitor's int id together with its competitor type and an optional category type.
 */
using ServiceContracts.Athletes;
using ServiceContracts.Events.Categories;

namespace ServiceContracts.RunPerformance
{
    public class GetCurrentCompetitorResponse : Response
    {
        public CategoryTypeDto? CategoryType { get; set; }
        public CompetitorType CompetitorType { get; set; }
        public int Id { get; set; }
    }
}
