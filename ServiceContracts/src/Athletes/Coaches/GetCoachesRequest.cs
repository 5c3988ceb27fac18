/*
 * Asks for the coaches of one competitor, given by kind and identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Coaches
{
    public class GetCoachesRequest
    {
        public CompetitorType CompetitorType { get; set; }
        public Identifier IdentifierOfCompetitor { get; set; }
    }
}
