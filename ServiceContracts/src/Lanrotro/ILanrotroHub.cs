/*
 * Declares asynchronous hub operations, each returning a Task of its own response type, that read
 * competition data such as categories, clubs, nations, people and segments, manage an API key, and
 * generate, import or send segment results.
 */
using System.Threading.Tasks;

namespace ServiceContracts.Lanrotro
{
    public interface ILanrotroHub
    {
        Task<GenerateSegmentResultsFileResponse> GenerateSegmentResultsFile(GenerateSegmentResultsFileRequest request);
        Task<GetApiKeyResponse> GetApiKey();
        Task<GetCategoriesResponse> GetCategories();
        /// <summary>
        /// Has its own response type, distinct from GetCategories, so the two results cannot be
        /// used interchangeably.
        /// </summary>
        Task<GetCategoriesFromDatabaseResponse> GetCategoriesFromDatabase();
        Task<GetCategoryResponse> GetCategory(GetCategoryRequest request);
        Task<GetVerificationRulesResponse> GetCategoryVerificationRules(GetVerificationRulesRequest request);
        Task<GetClubsResponse> GetClubs();
        /// <summary>
        /// Takes no arguments, so which competition comes back is decided by the implementer.
        /// </summary>
        Task<GetCompetitionResponse> GetCompetition();
        Task<GetCompetitorsResponse> GetCompetitors(GetCompetitorsRequest request);
        Task<GetElementsResponse> GetElements();
        Task<GetNationsResponse> GetNations();
        Task<GetOfficialsResponse> GetOfficials();
        Task<GetPeopleResponse> GetPeople();
        Task<GetSegmentResponse> GetSegment(GetSegmentRequest request);
        Task<GetSegmentRulesResponse> GetSegmentRules(GetSegmentRulesRequest request);
        Task<GetSegmentsResponse> GetSegments(GetSegmentsRequest request);
        Task<GetSettingsResponse> GetSettings();
        Task<GetTeamsResponse> GetTeams();
        Task<ImportSegmentResultsResponse> ImportSegmentResults(ImportSegmentResultsRequest request);
        Task<PingResponse> Ping();
        Task<SaveApiKeyResponse> SaveApiKey(SaveApiKeyRequest request);
        Task<SendSegmentResultsResponse> SendSegmentResults(SendSegmentResultsRequest request);
    }
}
