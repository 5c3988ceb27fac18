/*
 * Looks up a competition by id through the competition-only hub and turns its competition type
 * into a category level. Ice dance and age competitions give the ice dance level, and every other
 * type gives senior.
 */
using System.Threading.Tasks;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.SignalR;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Competition
{
    public class CompetitionHelper : ICompetitionHelper
    {
        private readonly IHubProxy _competitionOnlyHub;

        public CompetitionHelper(IServiceFactory serviceFactory)
        {
            // The hub is fetched once here and reused for every lookup this helper makes.
            _competitionOnlyHub = serviceFactory.GetCompetitionOnlyHub();
        }

        public async Task<Level> SetCategoryLevel(int competitionId)
        {
            var getCompetitionDetailsByIdRequest = new GetCompetitionDetailsRequest
            {
                Competition = new Identifier { Id = competitionId }
            };
            // If the hub call fails, the exception comes out of the await and no level is
            // returned.
            var getCompetitionDetailsByIdResponse = await _competitionOnlyHub.Invoke<GetCompetitionDetailsResponse>("GetCompetitionDetailsById", getCompetitionDetailsByIdRequest);
            // The response's Competition is read without a null check, so a missing competition
            // ends in an exception rather than a default level.
            if (getCompetitionDetailsByIdResponse.Competition.CompetitionType == CompetitionType.IceDance ||
                getCompetitionDetailsByIdResponse.Competition.CompetitionType == CompetitionType.Age)
            {
                return Level.IceDance;
            }

            return Level.Senior;
        }
    }
}
