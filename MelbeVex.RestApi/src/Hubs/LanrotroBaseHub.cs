using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.SignalR;
using NHibernate.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Extensions;
using ServiceContracts.Lanrotro;
using MelbeVex.RestApi.Helpers;
using Newtonsoft.Json;

namespace MelbeVex.RestApi.Hubs
{
    /// <summary>
    /// This class does not derive from Hub, so the installer registers it and its subclasses as
    /// named transients.
    /// </summary>
    public abstract class LanrotroBaseHub
    {
        // Version of the API client integration (bump when wire contract/version changes)
        protected const string LANROTRO_API_CLIENT_VERSION = "4.0.2";
        private readonly IConfigurationHelper _configurationHelper;
        protected readonly HttpClient HttpClient;
        
        public ILoggingWrapper LoggingWrapper { get; set; }
        public IMapper Mapper { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public ISegmentRuleFactory SegmentRuleFactory { get; set; }
        public ISessionManager SessionManager { get; set; }
        public ISetupManager SetupManager { get; set; }

        /// <summary>
        /// The base address is read once here; a settings change affects only instances built
        /// afterwards.
        /// </summary>
        protected LanrotroBaseHub(IConfigurationHelper configurationHelper)
        {
            _configurationHelper = configurationHelper;
            
            // Initialize HTTP client for API calls
            HttpClient = new HttpClient();
            // The configured value must be an absolute URI, or the Uri constructor throws and
            // construction fails.
            var baseUrl = this.GetApiBaseUrl();
            HttpClient.BaseAddress = new Uri(baseUrl);
            // A request that runs past 30 seconds is cancelled by HttpClient and surfaces as a
            // TaskCanceledException.
            HttpClient.Timeout = TimeSpan.FromSeconds(30);
            HttpClient.DefaultRequestHeaders.Add("Accept", "application/json");
        }   

        /// <summary>
        /// Gets the configured API base URL, with fallback to default.
        /// </summary>
        public async Task<string> GetApiBaseUrlAsync()
        {
            // The caller gets null only if the lookup throws; an empty setting still yields the
            // fallback address.
            string baseUrl = string.Empty;
            try
            {
                // Run the sync method on a background task
                await Task.Run(() => baseUrl = this.GetApiBaseUrl());
            }
            catch (Exception)
            {
                // If we can't get a configured URL, return null.
                // The caller should handle this gracefully.
                return null;
            }

            return baseUrl;
        }

        /// <summary>
        /// Gets the configured API base URL, with fallback to default.
        /// </summary>
        private string GetApiBaseUrl()
        {
            // Try to get from the app settings first
            var configuredUrl = _configurationHelper.GetAppSettings("LanrotroApiBaseUrl");
            
            // An empty setting falls back to the test host, so an unconfigured install calls the
            // test service.
            if (string.IsNullOrEmpty(configuredUrl))
            {
                // Default fallback for testing (can be overridden in config)
                configuredUrl = "https://fsmapi.test.usfigureskating.org";
            }
            
            return configuredUrl;
        }
        
        /// <summary>
        /// Gets the API key from database.
        /// </summary>
        protected async Task<string> GetApiKeyAsync()
        {
            // Any database failure is swallowed, so a broken connection looks the same as a key
            // that was never saved.
            try
            {
                using (var session = this.SessionManager.GetSession())
                {
                    // Settings live in a single row with Id 1; other rows are ignored.
                    var settings = await session.Query<LanrotroApiSettings>()
                        .Where(s => s.Id == 1)
                        .FirstOrDefaultAsync();
                    
                    // A null or empty key maps to null so that the caller has one "not configured"
                    // case.
                    if (settings == null || string.IsNullOrEmpty(settings.ApiKey))
                    {
                        return null;
                    }
                    
                    return settings.ApiKey;
                }
            }
            catch (Exception)
            {
                // If we can't get a configured key, leave as null and let the caller throw.
                return null;
            }
        }

        protected async Task<bool> SaveApiKeyInternalAsync(string apiKey)
        {
            try
            {
                // Whitespace-only keys are rejected before any session is opened.
                if (string.IsNullOrWhiteSpace(apiKey))
                {
                    return false;
                }
                
                using (var session = this.SessionManager.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        try
                        {
                            // Get or create settings
                            var settings = await session.Query<LanrotroApiSettings>()
                                .Where(s => s.Id == 1)
                                .FirstOrDefaultAsync();
                            
                            // First save inserts the Id 1 row; later saves overwrite its key.
                            if (settings == null)
                            {
                                settings = new LanrotroApiSettings
                                {
                                    Id = 1,
                                    ApiKey = apiKey
                                };
                                await session.SaveAsync(settings);
                            }
                            else
                            {
                                settings.ApiKey = apiKey;
                                await session.UpdateAsync(settings);
                            }
                            
                            await transaction.CommitAsync();
                            return true;
                        }
                        catch (Exception)
                        {
                            // The rollback runs before the rethrow; the outer catch then turns the
                            // error into false.
                            await transaction.RollbackAsync();
                            // Do not log here; let the caller decide how to surface the error.
                            throw;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Do not log here; let the caller decide how to look at the error.
                // We convert any error into a negative response below.
                return false;
            }
        }

        /// <summary>
        /// Gets the results API key from the same settings row as the API key; null when none is
        /// saved or the database fails.
        /// </summary>
        public async Task<string> GetResultsApiKeyAsync()
        {
            try
            {
                using (var session = this.SessionManager.GetSession())
                {
                    var settings = await session.GetAsync<LanrotroApiSettings>(1);
                    return string.IsNullOrEmpty(settings?.ResultsApiKey) ? null : settings.ResultsApiKey;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Stores the results API key in the Id 1 settings row, creating the row on first save;
        /// any error gives false.
        /// </summary>
        public async Task<bool> SaveResultsApiKeyAsync(string resultsApiKey)
        {
            try
            {
                using (var session = this.SessionManager.GetSession())
                using (var transaction = session.BeginTransaction())
                {
                    var settings = await session.GetAsync<LanrotroApiSettings>(1);
                    if (settings == null)
                    {
                        await session.SaveAsync(new LanrotroApiSettings { Id = 1, ResultsApiKey = resultsApiKey });
                    }
                    else
                    {
                        settings.ResultsApiKey = resultsApiKey;
                    }

                    await transaction.CommitAsync();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates an HttpRequestMessage with the API key in the headers.
        /// </summary>
        protected async Task<HttpRequestMessage> CreateAuthenticatedRequestAsync(HttpMethod method, string requestUri)
        {
            // A relative requestUri resolves against HttpClient.BaseAddress when sent.
            var request = new HttpRequestMessage(method, requestUri);
            
            var apiKey = await this.GetApiKeyAsync();
            // This throws instead of sending, so no request goes out without a key.
            if (string.IsNullOrEmpty(apiKey))
            {
                throw new InvalidOperationException("LANROTRO API key not configured. Please enter and save it first.");
            }
            
            request.Headers.Add("X-Api-Key", apiKey);
            // The service can compare this version and answer with X-Api-Compatibility-Warning.
            request.Headers.Add("X-Client-Version", LANROTRO_API_CLIENT_VERSION);
            return request;
        }

        protected static void ApplyApiCompatibilityWarning(Response hubResponse, HttpResponseMessage httpResponse)
        {
            if (hubResponse == null || httpResponse == null)
            {
                return;
            }

            // Without the header the existing ApiCompatibilityWarning on the response is kept.
            if (!httpResponse.Headers.TryGetValues("X-Api-Compatibility-Warning", out var warningValues))
            {
                return;
            }

            // Only the first non-blank header value is used; later values are ignored.
            var warning = warningValues.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));
            if (!string.IsNullOrWhiteSpace(warning))
            {
                hubResponse.ApiCompatibilityWarning = warning.Trim();
            }
        }

        /// <summary>
        /// Applies save result information to a response object (non-generic version).
        /// Updates summary statistics and merges warnings/missing dependencies.
        /// </summary>
        protected static void ApplySaveResult(Response response, LanrotroResponseSaveResult saveResult)
        {
            // Either argument being null leaves the response untouched.
            if (response == null || saveResult == null) return;
            
            // Update summary statistics
            response.SavedCount = saveResult.SuccessCount;
            // Counts are overwritten rather than added, so a second call reflects only the latest
            // save.
            response.FailedSaveCount = saveResult.FailureCount;

            // If there were real save errors, surface them without changing the summary counts.
            if (saveResult.HasErrors) response.ErrorMessage = saveResult.GetSummaryMessage();

            // Prefer returning multiple warnings (e.g., duplicate composite keys in one response)
            // so callers can display them to the user.
            if (saveResult.Warnings != null && saveResult.Warnings.Any()) response.Warnings = saveResult.Warnings.ToList();
            
            // Merge missing dependencies from save result
            if (saveResult.MissingDependencies.Any())
            {
                // A dependency key already present is replaced by the new list, not merged.
                foreach (var kvp in saveResult.MissingDependencies)
                {
                    // The list is copied so later changes to the save result do not reach the
                    // response.
                    response.MissingDependencies[kvp.Key] = kvp.Value.ToList();
                }
            }
        }
    }
}
