/*
 * Reuses the response's coach list and both strings, and adds the competitor to save them for.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Coaches
{
    public class SaveCoachesRequest : GetCoachesResponse
    {
        public CompetitorType CompetitorType { get; set; }
        public Identifier IdentifierOfCompetitor { get; set; }
    }
}
