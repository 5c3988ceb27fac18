/*
 * Declares the calls a REST API client offers; every call except SetApiKey is asynchronous and
 * returns the response as a raw string, so parsing is left to callers.
 */
using System.Threading.Tasks;

namespace MelbeVex.Ui.RestApi.Services
{
    public interface IApiClient
    {
        Task<string> PingAsync();
        /// <summary>
        /// The only synchronous member; unlike SaveApiKeyAsync, it returns no response.
        /// </summary>
        void SetApiKey(string apiKey);
        Task<string> GetClubsAsync();
        Task<string> GetNationsAsync();
        Task<string> GetPersonsAsync();
        Task<string> GetCategoriesAsync();
        Task<string> GetCategoryByIdAsync(int id);
        Task<string> GetSegmentsAsync(int categoryId);
        /// <summary>
        /// Segment lookups take a numeric category id together with a string segment id.
        /// </summary>
        Task<string> GetSegmentRulesAsync(int categoryId, string segmentId);
        Task<string> GetSegmentByStringIdAsync(int categoryId, string segmentId);
        Task<string> GetVerificationRulesAsync(int categoryId);
        Task<string> GetCompetitorsAsync(int categoryId);
        Task<string> GetTeamsAsync();
        Task<string> GetCompetitionsAsync();
        Task<string> GetOfficialsAsync();
        Task<string> GetElementsAsync();
        Task<string> TestConnectionAsync();
        Task<string> SecureHelloAsync();
        Task<string> ValidateCompatibilityAsync();
        Task<string> SaveApiKeyAsync(string apiKey);
    }
}
