/*
 * Sends GET requests to a remote competition REST API and returns results as readable text, not
 * typed data. The constructor starts loading the base URL through a hub call, and every request
 * awaits that task before it sends. Each public Get method goes through GetAsync, which adds the
 * key and version headers and writes method, endpoint, status and body into one text block with
 * FormatResponse. Exceptions come back as "Error: ..." strings instead of being thrown.
 * GetSegmentRulesAsync parses that same text block to pull out a single JSON property.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceContracts.SignalR;
using ServiceContracts.Lanrotro;

namespace MelbeVex.Ui.RestApi.Services
{
    public class ApiClient : IApiClient
    {
        /// <summary>
        /// One HttpClient per instance, shared by every request.
        /// </summary>
        private readonly HttpClient _httpClient;

        // ReSharper disable once InconsistentNaming
        private readonly IHubProxy _lanrotroHub;
        /// <summary>
        /// Read when each request is built, so a new key takes effect on the next request; null or
        /// empty means no X-Api-Key header.
        /// </summary>
        private string _apiKey;
        /// <summary>
        /// Every request path awaits this task. LoadSettingsAsync catches its own exceptions, so
        /// the await does not throw from the load. If no base URL was set, sending the relative
        /// path throws, and the caller's catch returns that as text.
        /// </summary>
        private readonly Task _settingsTask;

        /// <summary>
        /// LANROTRO API Client Version - v4.3.4
        /// This value MUST match the version listed in the API documentation.
        /// </summary>
        private const string LANROTRO_API_CLIENT_VERSION = "4.3.4";

        /// <summary>
        /// Initializes a new API client instance with settings from the LANROTROService
        /// </summary>
        public ApiClient(IServiceFactory serviceFactory)
        {
            _lanrotroHub = serviceFactory.GetLanrotroHub();
            _httpClient = new HttpClient();
            // When a request exceeds 120 seconds, SendAsync throws, and the catch blocks return
            // that as text.
            _httpClient.Timeout = TimeSpan.FromSeconds(120);

            // Load settings from the backend service asynchronously
            _settingsTask = LoadSettingsAsync();
        }

        /// <summary>
        /// These wrappers return the formatted text block from FormatResponse, not raw JSON, so
        /// callers must parse it.
        /// </summary>
        public async Task<string> GetClubsAsync()
        {
            return await GetAsync("/api/competition/clubs");
        }

        public async Task<string> GetElementsAsync()
        {
            return await GetAsync("/api/competition/elements");
        }

        public async Task<string> GetNationsAsync()
        {
            return await GetAsync("/api/competition/nations");
        }

        public async Task<string> GetOfficialsAsync()
        {
            return await GetAsync("/api/competition/officials");
        }

        /// <summary>
        /// The key is stored as given, with no check, and is used from the next request on.
        /// </summary>
        public void SetApiKey(string apiKey)
        {
            _apiKey = apiKey;
        }

        /// <summary>
        /// Builds its own message instead of using FormatResponse, and includes the base address so
        /// a missing or wrong URL is visible.
        /// </summary>
        public async Task<string> TestConnectionAsync()
        {
            try
            {
                await _settingsTask;
                using var request = new HttpRequestMessage(HttpMethod.Get, "/api/public/utility/ping");
                AddLanrotroHeaders(request);

                var response = await _httpClient.SendAsync(request);
                var content = await response.Content.ReadAsStringAsync();
                // IsSuccessStatusCode covers statuses 200 to 299.
                if (response.IsSuccessStatusCode)
                    return $"Connection successful!\nStatus: {response.StatusCode}\nBase URL: {_httpClient.BaseAddress}\n\nResponse:\n{content}";

                return $"Connection failed!\nStatus: {response.StatusCode}\nBase URL: {_httpClient.BaseAddress}\n\nResponse:\n{content}";
            }
            catch (Exception ex)
            {
                // Base URL is empty here when the settings load never set it.
                return $"Connection failed: {ex.Message}\nBase URL: {_httpClient.BaseAddress}";
            }
        }

        public async Task<string> GetCategoriesAsync()
        {
            return await GetAsync("/api/competition/categories");
        }

        public async Task<string> GetCategoryByIdAsync(int id)
        {
            return await GetAsync($"/api/competition/categories/{id}");
        }

        public async Task<string> GetCompetitionsAsync()
        {
            return await GetAsync("/api/competition");
        }

        public async Task<string> GetPersonsAsync()
        {
            return await GetAsync("/api/competition/people");
        }

        public async Task<string> GetTeamsAsync()
        {
            return await GetAsync("/api/competition/teams");
        }

        public async Task<string> GetCompetitorsAsync(int categoryId)
        {
            return await GetAsync($"/api/competition/categories/{categoryId}/competitors");
        }

        public async Task<string> GetVerificationRulesAsync(int categoryId)
        {
            return await GetAsync($"/api/competition/categories/{categoryId}/verificationRules");
        }

        public async Task<string> GetSegmentsAsync(int categoryId)
        {
            return await GetAsync($"/api/competition/categories/{categoryId}/segments");
        }

        /// <summary>
        /// The string segment id is inserted into the path as given.
        /// </summary>
        public async Task<string> GetSegmentByStringIdAsync(int categoryId, string segmentId)
        {
            return await GetAsync($"/api/competition/categories/{categoryId}/segments/{segmentId}");
        }

        /// <summary>
        /// Get segment rules (clean JSON with just the segmentRules array)
        /// </summary>
        public async Task<string> GetSegmentRulesAsync(int categoryId, string segmentId)
        {
            // Works on GetAsync's formatted text, not on the HTTP response itself.
            var response = await GetAsync($"/api/competition/categories/{categoryId}/segments/{segmentId}");
            try
            {
                // Extract Response Body from formatted response
                const string statusMarker = "Status: ";
                // For an "Error: ..." string there is no marker, so IndexOf returns -1 and
                // IndexOfAny throws; the catch then returns the text unchanged.
                var statusIndex = response.IndexOf(statusMarker, StringComparison.Ordinal);
                // FormatResponse ends lines with Environment.NewLine, so the status line ends at
                // the first '\r' or '\n'.
                var statusEnd = response.IndexOfAny(new[] { '\r', '\n' }, statusIndex);
                // For "Status: NotFound\r\n" this gives "NotFound".
                var statusText = response.Substring(statusIndex + statusMarker.Length, statusEnd - statusIndex - statusMarker.Length);
                // Enum.Parse accepts both enum names and numeric strings, so statuses with no enum
                // name still parse.
                var statusCode = (System.Net.HttpStatusCode)Enum.Parse(typeof(System.Net.HttpStatusCode), statusText);
                // For example, a 404 result is returned unchanged, without extracting the rules.
                if ((int)statusCode < 200 || (int)statusCode > 299)
                    return response;

                // ExtractResponseBody takes everything after "Response Body:", trimmed.
                var jsonBody = ExtractResponseBody(response);
                // Throws if the body is not a JSON object, for example an array or empty text, and
                // that falls through to the catch.
                var jsonObject = JObject.Parse(jsonBody);
                // The JObject indexer gives null when the property is missing.
                var segmentRules = jsonObject["segmentRules"];
                
                // When the segment has no segmentRules property the body is the literal text null,
                // and the status shown is the one the server returned.
                return FormatResponse("GET", $"/api/competition/categories/{categoryId}/segments/{segmentId} (segmentRules)", 
                    statusCode, segmentRules?.ToString(Formatting.Indented) ?? "null");
            }
            catch
            {
                // If parsing fails, return the original response
                return response;
            }
        }

        public async Task<string> PingAsync()
        {
            return await GetAsync("/api/public/utility/ping");
        }

        public async Task<string> SecureHelloAsync()
        {
            return await GetAsync("/api/public/utility/secure-hello");
        }

        public async Task<string> ValidateCompatibilityAsync()
        {
            return await GetAsync("/api/public/utility/validate-compatibility");
        }

        /// <summary>
        /// Makes no network call and does not store the key.
        /// </summary>
        public Task<string> SaveApiKeyAsync(string apiKey)
        {
            return Task.FromResult("SaveApiKey is not an EMS Public API endpoint. Use the LANROTRO API Panel 'Save to Database' button instead.");
        }

        private async Task<string> GetAsync(string endpoint)
        {
            try
            {
                // Makes sure BaseAddress is set before the first send.
                await _settingsTask;
                using var request = new HttpRequestMessage(HttpMethod.Get, endpoint);
                AddLanrotroHeaders(request);

                // Non-success statuses do not throw; they are formatted the same way as successes.
                var response = await _httpClient.SendAsync(request);
                var content = await response.Content.ReadAsStringAsync();
                return FormatResponse("GET", endpoint, response.StatusCode, content);
            }
            catch (Exception ex)
            {
                // Error results have no Status line, which GetSegmentRulesAsync relies on to fall
                // back to the original text.
                return $"Error: {ex.Message}";
            }
        }

        /// <summary>
        /// Same flow as GetAsync, but it also adds the indented request JSON under "Request Body".
        /// </summary>
        private async Task<string> PostAsync(string endpoint, object data)
        {
            try
            {
                await _settingsTask;
                var json = JsonConvert.SerializeObject(data, Formatting.Indented);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                using var request = new HttpRequestMessage(HttpMethod.Post, endpoint);
                request.Content = content;
                AddLanrotroHeaders(request);

                var response = await _httpClient.SendAsync(request);
                var responseContent = await response.Content.ReadAsStringAsync();
                return FormatResponse("POST", endpoint, response.StatusCode, responseContent, json);
            }
            catch (Exception ex)
            {
                return $"Error: {ex.Message}";
            }
        }

        /// <summary>
        /// Loads LANROTRO settings from the backend service asynchronously
        /// </summary>
        private async Task LoadSettingsAsync()
        {
            try
            {
                // Asks the hub for the settings; the response must carry Success and ApiBaseUrl.
                var response = await _lanrotroHub.Invoke<GetSettingsResponse>("GetSettings");
                // An unsuccessful or empty result leaves BaseAddress unset.
                if (response.Success && !string.IsNullOrEmpty(response.ApiBaseUrl))
                {
                    // BaseAddress can only be set before the first request is sent; requests wait
                    // for this load to finish before they go out.
                    _httpClient.BaseAddress = new Uri(response.ApiBaseUrl);
                }
            }
            catch (Exception)
            {
                // Silently fail
            }
        }

        /// <summary>
        /// Adds LANROTRO-specific headers to HTTP requests.
        /// LANROTRO API requires both the Client Version header and API key.
        /// </summary>
        private void AddLanrotroHeaders(HttpRequestMessage request)
        {
            // Add API key if available
            if (!string.IsNullOrEmpty(_apiKey))
            {
                // Headers are added to each message, not to DefaultRequestHeaders, so different
                // keys never build up on the shared client.
                request.Headers.Add("X-Api-Key", _apiKey);
            }

            // Add LANROTRO API client version header (required for all LANROTRO API calls)
            request.Headers.Add("X-Client-Version", LANROTRO_API_CLIENT_VERSION);
        }

        /// <summary>
        /// Extracts the Response Body portion from a formatted response string
        /// </summary>
        private static string ExtractResponseBody(string formattedResponse)
        {
            // Takes the text after the first marker; with no marker the input is returned
            // unchanged.
            const string responseBodyMarker = "Response Body:";
            var markerIndex = formattedResponse.IndexOf(responseBodyMarker, StringComparison.Ordinal);
            if (markerIndex >= 0)
            {
                // Trim drops the trailing newline that FormatResponse's AppendLine added.
                return formattedResponse.Substring(markerIndex + responseBodyMarker.Length).Trim();
            }
            return formattedResponse;
        }

        /// <summary>
        /// Formats an API response to display both the request and response information
        /// </summary>
        private static string FormatResponse(string method, string endpoint, System.Net.HttpStatusCode statusCode, string content, string requestBody = null)
        {
            // Example output: "Method: GET", "Endpoint: /api/competition", "Status: OK", a blank
            // line, then "Response Body:" and the content, each on its own line.
            var sb = new StringBuilder();

            sb.AppendLine($"Method: {method}");
            sb.AppendLine($"Endpoint: {endpoint}");
            sb.AppendLine($"Status: {statusCode}");
            sb.AppendLine();

            // The request section appears only for a non-empty body, so GET output never has it.
            if (!string.IsNullOrEmpty(requestBody))
            {
                sb.AppendLine("Request Body:");
                sb.AppendLine(requestBody);
                sb.AppendLine();
            }

            sb.AppendLine("Response Body:");
            sb.AppendLine(content);

            return sb.ToString();
        }
    }
}
