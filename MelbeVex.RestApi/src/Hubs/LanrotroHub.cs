/*
 * Serves as the single SignalR entry point for this integration and forwards each client call to
 * one of twelve specialized hub objects. All twelve are built in the constructor from the same
 * configuration helper. Dependencies arrive afterwards through property injection: each setter
 * stores the value and, when it is not null, pushes it into just the specialized hubs that use it.
 * The specialized hubs are therefore fully wired only once every property has been set. Most
 * methods simply await the matching specialized method and return its response. The API key,
 * results key and settings methods instead work through the competition hub, which also serves as
 * the base hub.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using ServiceContracts;
using ServiceContracts.Lanrotro;
using Microsoft.AspNetCore.SignalR;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.Common.Validator;
using MelbeVex.RestApi.Hubs;

namespace MelbeVex.RestApi.Hubs
{
    /// <summary>
    /// SignalR Hub for LANROTRO API integration
    /// Refactored to use specialized hub classes following SOLID principles:
    /// - LanrotroCompetitionHub: Competition queries
    /// - LanrotroCategoryHub: Category queries and operations
    /// - LanrotroSegmentHub: Segment queries and type rules
    /// - LanrotroPeopleHub: People data queries  
    /// - LanrotroTeamsHub: Teams queries
    /// - LanrotroClubsHub: Clubs queries
    /// - LanrotroOfficialsHub: Officials queries
    /// - LanrotroNationsHub: Nations queries
    /// - LanrotroElementsHub: Elements catalog queries
    /// - LanrotroLayoutsHub: Custom scoring layout import
    /// - LanrotroCompetitorsHub: Competitor queries
    /// - LanrotroResultsHub: Results operations (import, ranking)
    /// </summary>
    [AuthorizeClients(Clients = "FullAccess")]
    public class LanrotroHub : Hub, ILanrotroHub
    {
        /// <summary>
        /// Holds the same object as _competitionHub, not a thirteenth instance, so it sees exactly
        /// the dependencies pushed to the competition hub.
        /// </summary>
        private readonly LanrotroBaseHub _baseHub;
        private readonly LanrotroCategoryHub _categoryHub;
        private readonly LanrotroClubsHub _clubsHub;
        private readonly LanrotroCompetitionHub _competitionHub;
        private readonly LanrotroCompetitorsHub _competitorsHub;
        private readonly LanrotroElementsHub _elementsHub;
        private readonly LanrotroLayoutsHub _layoutsHub;
        private readonly LanrotroNationsHub _nationsHub;
        private readonly LanrotroOfficialsHub _officialsHub;
        private readonly LanrotroPeopleHub _peopleHub;
        private readonly LanrotroResultsHub _resultsHub;
        private readonly LanrotroSegmentHub _segmentHub;
        private readonly LanrotroTeamsHub _teamsHub;

        // Property injection for dependencies
        public IElementCache ElementCache { get => _elementCache; set { _elementCache = value; PropagateElementCache(value); } }
        /// <summary>
        /// Like every injected property here, the setter stores the value before propagating, so
        /// the getter returns the last value assigned. A null value is stored here but skipped by
        /// the matching Propagate method, so the specialized hubs keep whatever they were given
        /// before.
        /// </summary>
        public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get => _executedProgramCalcFactory; set { _executedProgramCalcFactory = value; PropagateExecutedProgramCalcFactory(value); } }
        public ILoggingWrapper LoggingWrapper { get => _loggingWrapper; set { _loggingWrapper = value; PropagateLoggingWrapper(value); } }
        public IMapper Mapper { get => _mapper; set { _mapper = value; PropagateMapper(value); } }
        public IResultSystemCode ResultSystemCode { get => _resultSystemCode; set { _resultSystemCode = value; PropagateResultSystemCode(value); } }
        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get => _segmentRankingCalcFactory; set { _segmentRankingCalcFactory = value; PropagateSegmentRankingCalcFactory(value); } }
        public ISegmentRuleFactory SegmentRuleFactory { get => _segmentRuleFactory; set { _segmentRuleFactory = value; PropagateSegmentRuleFactory(value); } }
        public ISessionManager SessionManager { get => _sessionManager; set { _sessionManager = value; PropagateSessionManager(value); } }
        public ISetupManager SetupManager { get => _setupManager; set { _setupManager = value; PropagateSetupManager(value); } }
        public IValidationManager ValidationManager { get => _validationManager; set { _validationManager = value; PropagateValidationManager(value); } }
        public IXmlImporter XmlImporter { get => _xmlImporter; set { _xmlImporter = value; PropagateXmlImporter(value); } }

        /// <summary>
        /// Backing fields for the injected properties. Of these, only LoggingWrapper is also read
        /// directly in this class, for error logging in GetApiKey and SaveApiKey.
        /// </summary>
        private IElementCache _elementCache;
        private IExecutedProgramCalcFactory _executedProgramCalcFactory;
        private ILoggingWrapper _loggingWrapper;
        private IMapper _mapper;
        private IResultSystemCode _resultSystemCode;
        private ISegmentRankingCalcFactory _segmentRankingCalcFactory;
        private ISegmentRuleFactory _segmentRuleFactory;
        private ISessionManager _sessionManager;
        private ISetupManager _setupManager;
        private IValidationManager _validationManager;
        private IXmlImporter _xmlImporter;

        /// <summary>
        /// Every specialized hub must exist before property injection runs, because each setter
        /// writes straight into these fields and would hit a null reference if a hub were still
        /// unassigned.
        /// </summary>
        public LanrotroHub(IConfigurationHelper configurationHelper)
        {
            // Initialize specialized hubs
            _competitionHub = new LanrotroCompetitionHub(configurationHelper);
            _categoryHub = new LanrotroCategoryHub(configurationHelper);
            _segmentHub = new LanrotroSegmentHub(configurationHelper);
            _peopleHub = new LanrotroPeopleHub(configurationHelper);
            _teamsHub = new LanrotroTeamsHub(configurationHelper);
            _clubsHub = new LanrotroClubsHub(configurationHelper);
            _officialsHub = new LanrotroOfficialsHub(configurationHelper);
            _nationsHub = new LanrotroNationsHub(configurationHelper);
            _elementsHub = new LanrotroElementsHub(configurationHelper);
            _layoutsHub = new LanrotroLayoutsHub(configurationHelper);
            _competitorsHub = new LanrotroCompetitorsHub(configurationHelper);
            _resultsHub = new LanrotroResultsHub(configurationHelper);

            // Settings and key operations go through this reference. Since it is the competition
            // hub, the base operations can use LoggingWrapper, Mapper, SessionManager,
            // SegmentRuleFactory and SetupManager, the dependencies that hub receives.
            _baseHub = _competitionHub; // Use any hub for base operations like settings
        }

        /// <summary>
        /// Generate the results JSON of every category of the imported competition
        /// </summary>
        public async Task<GenerateCompetitionResultsFileResponse> GenerateCompetitionResultsFile(GenerateCompetitionResultsFileRequest request)
        {
            // Like the other pass-through methods below, this awaits the specialized hub and
            // returns its response unchanged. No try/catch surrounds the call here, so any
            // exception it throws reaches the SignalR caller.
            return await _resultsHub.GenerateCompetitionResultsFile(request);
        }

        /// <summary>
        /// Generate segment results XML file and write to disk
        /// </summary>
        public async Task<GenerateSegmentResultsFileResponse> GenerateSegmentResultsFile(GenerateSegmentResultsFileRequest request)
        {
            return await _resultsHub.GenerateSegmentResultsFile(request);
        }

        /// <summary>
        /// Get the decrypted API key
        /// </summary>
        public async Task<GetApiKeyResponse> GetApiKey()
        {
            var response = new GetApiKeyResponse();

            try
            {
                // Get API key using the base hub's decryption
                var getApiKeyMethod = typeof(LanrotroBaseHub).GetMethod("GetApiKeyAsync", 
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                
                // The key reader is a non-public instance method of LanrotroBaseHub, so it is
                // found by name through reflection. Renaming it, or making it public or static,
                // makes the lookup return null, and the call then falls through to the generic
                // failure below.
                if (getApiKeyMethod != null)
                {
                    // Invoke passes no arguments, so the target method must take none. The result
                    // is cast with as, so any return type other than Task<string> gives null and
                    // also ends in the generic failure.
                    var task = getApiKeyMethod.Invoke(_baseHub, null) as Task<string>;
                    if (task != null)
                    {
                        var apiKey = await task;
                        // A null key becomes an empty string, so clients receive a string even
                        // when nothing is stored.
                        response.ApiKey = apiKey ?? string.Empty;
                        // The results key is read whether or not the main key was found, and it
                        // plays no part in Success.
                        response.ResultsApiKey = await _baseHub.GetResultsApiKeyAsync();
                        // Example: with no main key stored but a results key present, the response
                        // carries ApiKey empty, ResultsApiKey filled and Success false.
                        response.Success = !string.IsNullOrEmpty(apiKey);
                        return response;
                    }
                }

                // Reached only when the reflection lookup or the cast produced null.
                response.Success = false;
                response.ErrorMessage = "Failed to get API key";
                return response;
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup, the invocation or either key read are returned in
                // ErrorMessage rather than thrown to the client. Logging is skipped while
                // LoggingWrapper has not been injected.
                response.Success = false;
                response.ErrorMessage = ex.Message;
                LoggingWrapper?.Error(ex, "Failed to get API key");
                return response;
            }
        }

        /// <summary>
        /// Get categories catalog from API
        /// </summary>
        public async Task<GetCategoriesResponse> GetCategories()
        {
            return await _categoryHub.GetCategories();
        }

        /// <summary>
        /// Get categories stored in database
        /// </summary>
        public async Task<GetCategoriesFromDatabaseResponse> GetCategoriesFromDatabase()
        {
            // Reads categories already stored locally, whereas GetCategories asks the remote API.
            return await _categoryHub.GetCategoriesFromDatabase();
        }

        /// <summary>
        /// Get details for a specific category
        /// </summary>
        public async Task<GetCategoryResponse> GetCategory(GetCategoryRequest request)
        {
            return await _categoryHub.GetCategory(request);
        }

        /// <summary>
        /// Get verification rules for a category
        /// </summary>
        public async Task<GetVerificationRulesResponse> GetCategoryVerificationRules(GetVerificationRulesRequest request)
        {
            // The client-facing name differs from the category hub method it calls,
            // GetVerificationRules, so the two must be renamed separately.
            return await _categoryHub.GetVerificationRules(request);
        }

        /// <summary>
        /// Get clubs data
        /// </summary>
        public async Task<GetClubsResponse> GetClubs()
        {
            return await _clubsHub.GetClubs();
        }

        /// <summary>
        /// Get competition details from API
        /// </summary>
        public async Task<GetCompetitionResponse> GetCompetition()
        {
            return await _competitionHub.GetCompetition();
        }

        /// <summary>
        /// Get competitors for a specific category and segment
        /// </summary>
        public async Task<GetCompetitorsResponse> GetCompetitors(GetCompetitorsRequest request)
        {
            return await _competitorsHub.GetCompetitors(request);
        }

        /// <summary>
        /// Get elements from the elements catalog
        /// </summary>
        public async Task<GetElementsResponse> GetElements()
        {
            return await _elementsHub.GetElements();
        }

        /// <summary>
        /// Get nations data
        /// </summary>     
        public async Task<GetNationsResponse> GetNations()
        {
            // The nations hub fetches from the remote API and also writes the nations to the
            // database, so this call changes stored data as well as returning it.
            return await _nationsHub.GetNations();
        }

        /// <summary>
        /// Get officials data
        /// </summary>
        public async Task<GetOfficialsResponse> GetOfficials()
        {
            return await _officialsHub.GetOfficials();
        }

        /// <summary>
        /// Get people data
        /// </summary>
        public async Task<GetPeopleResponse> GetPeople()
        {
            return await _peopleHub.GetPeople();
        }

        /// <summary>
        /// Get segment details for a category
        /// </summary>
        public async Task<GetSegmentResponse> GetSegment(GetSegmentRequest request)
        {
            return await _segmentHub.GetSegment(request);
        }

        /// <summary>
        /// Get segment rules for a category and segment
        /// </summary>
        public async Task<GetSegmentRulesResponse> GetSegmentRules(GetSegmentRulesRequest request)
        {
            return await _segmentHub.GetSegmentRules(request);
        }

        /// <summary>
        /// Get segments for a specific category
        /// </summary>
        public async Task<GetSegmentsResponse> GetSegments(GetSegmentsRequest request)
        {
            return await _segmentHub.GetSegments(request);
        }

        /// <summary>
        /// Get application settings (API base URL)
        /// </summary>
        public async Task<GetSettingsResponse> GetSettings()
        {
            // The base URL is read through the base hub with no error handling here, so a failure
            // surfaces as a hub exception rather than as a field in the response.
            var apiBaseUrl = await _baseHub.GetApiBaseUrlAsync();
            return new GetSettingsResponse
            {
                ApiBaseUrl = apiBaseUrl
            };
        }

        /// <summary>
        /// Get teams list
        /// </summary>
        public async Task<GetTeamsResponse> GetTeams()
        {
            return await _teamsHub.GetTeams();
        }

        /// <summary>
        /// Import a custom scoring layout JSON into a segment
        /// </summary>
        public async Task<ImportCustomLayoutResponse> ImportCustomLayout(ImportCustomLayoutRequest request)
        {
            return await _layoutsHub.ImportCustomLayout(request);
        }

        /// <summary>
        /// Import segment results from GJU XML file
        /// </summary>
        public async Task<ImportSegmentResultsResponse> ImportSegmentResults(ImportSegmentResultsRequest request)
        {
            return await _resultsHub.ImportSegmentResults(request);
        }

        /// <summary>
        /// Test connectivity to the Hub (Ping)
        /// </summary>
        public Task<PingResponse> Ping()
        {
            // Builds a constant response without touching any specialized hub or injected
            // dependency, so it answers even before property injection has run. Only Timestamp
            // varies between calls.
            return Task.FromResult(new PingResponse
            {
                Status = "ok",
                Message = "MelbeVex LANROTRO Hub is running",
                Timestamp = DateTime.UtcNow,
                Version = "1.0.0"
            });
        }

        /// <summary>
        /// Save the API key (encrypted)
        /// </summary>
        public async Task<SaveApiKeyResponse> SaveApiKey(SaveApiKeyRequest request)
        {
            var response = new SaveApiKeyResponse();

            try
            {
                // Whitespace-only keys are rejected along with empty ones before any storage is
                // attempted. A null request throws here inside the try and comes back as
                // ErrorMessage.
                if (string.IsNullOrWhiteSpace(request.ApiKey))
                {
                    response.Success = false;
                    response.ErrorMessage = "API key cannot be empty";
                    return response;
                }

                // Save API key using the base hub's encryption
                var saveApiKeyMethod = typeof(LanrotroBaseHub).GetMethod("SaveApiKeyInternalAsync", 
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                
                // Found the same way as in GetApiKey, by name among the non-public instance
                // methods of LanrotroBaseHub.
                if (saveApiKeyMethod != null)
                {
                    // The key is passed as the single argument, and the method must return
                    // Task<bool> for the cast to succeed.
                    var task = saveApiKeyMethod.Invoke(_baseHub, new object[] { request.ApiKey }) as Task<bool>;
                    if (task != null)
                    {
                        var success = await task;
                        if (success)
                        {
                            // This path sets only Message and leaves Success at the value a new
                            // SaveApiKeyResponse starts with.
                            response.Message = "API key saved successfully";
                            return response;
                        }
                    }
                }

                // Reached when the method is not found, the cast fails or the store reports false.
                response.Success = false;
                response.ErrorMessage = "Failed to save API key";
                return response;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ErrorMessage = ex.Message;
                LoggingWrapper?.Error(ex, "Failed to save API key");
                return response;
            }
        }

        /// <summary>
        /// Save the results API key
        /// </summary>
        public async Task<SaveResultsApiKeyResponse> SaveResultsApiKey(SaveResultsApiKeyRequest request)
        {
            var response = new SaveResultsApiKeyResponse();
            // The null-conditional check gives a null request the same empty-key error as a blank
            // key.
            if (string.IsNullOrWhiteSpace(request?.ResultsApiKey))
            {
                response.Success = false;
                response.ErrorMessage = "Results API key cannot be empty";
                return response;
            }

            // Unlike SaveApiKey, this calls the base hub directly with no try/catch, so an
            // exception while storing propagates to the SignalR caller.
            if (await _baseHub.SaveResultsApiKeyAsync(request.ResultsApiKey))
            {
                response.Message = "Results API key saved successfully";
                return response;
            }

            // Reached when the base hub reports that the key was not stored.
            response.Success = false;
            response.ErrorMessage = "Failed to save results API key";
            return response;
        }

        /// <summary>
        /// Send segment results to LANROTRO API and save ranking back to database
        /// </summary>
        public async Task<SendSegmentResultsResponse> SendSegmentResults(SendSegmentResultsRequest request)
        {
            return await _resultsHub.SendSegmentResults(request);
        }

        /// <summary>
        /// Each Propagate method returns early on null, so a null assignment never overwrites a
        /// dependency already handed to a specialized hub. The element cache goes only to the
        /// elements hub.
        /// </summary>
        private void PropagateElementCache(IElementCache elementCache)
        {
            if (elementCache is null)
                return;

            _elementsHub.ElementCache = elementCache;
        }

        /// <summary>
        /// Only the results hub receives this factory, as it also does the segment ranking factory.
        /// </summary>
        private void PropagateExecutedProgramCalcFactory(IExecutedProgramCalcFactory factory)
        {
            if (factory is null)
                return;

            _resultsHub.ExecutedProgramCalcFactory = factory;
        }

        private void PropagateLoggingWrapper(ILoggingWrapper loggingWrapper)
        {
            if (loggingWrapper is null)
                return;

            // The logging wrapper goes to all twelve hubs. A new specialized hub must be added
            // here and in the mapper and session propagation, or it will run without that
            // dependency.
            _competitionHub.LoggingWrapper = loggingWrapper;
            _categoryHub.LoggingWrapper = loggingWrapper;
            _segmentHub.LoggingWrapper = loggingWrapper;
            _peopleHub.LoggingWrapper = loggingWrapper;
            _teamsHub.LoggingWrapper = loggingWrapper;
            _clubsHub.LoggingWrapper = loggingWrapper;
            _officialsHub.LoggingWrapper = loggingWrapper;
            _nationsHub.LoggingWrapper = loggingWrapper;
            _elementsHub.LoggingWrapper = loggingWrapper;
            _competitorsHub.LoggingWrapper = loggingWrapper;
            _layoutsHub.LoggingWrapper = loggingWrapper;
            _resultsHub.LoggingWrapper = loggingWrapper;
        }

        /// <summary>
        /// The mapper reaches all twelve hubs, because each of them maps API data to or from domain
        /// objects through it.
        /// </summary>
        private void PropagateMapper(IMapper mapper)
        {
            if (mapper is null)
                return;

            _competitionHub.Mapper = mapper;
            _categoryHub.Mapper = mapper;
            _segmentHub.Mapper = mapper;
            _peopleHub.Mapper = mapper;
            _teamsHub.Mapper = mapper;
            _clubsHub.Mapper = mapper;
            _officialsHub.Mapper = mapper;
            _nationsHub.Mapper = mapper;
            _elementsHub.Mapper = mapper;
            _competitorsHub.Mapper = mapper;
            _layoutsHub.Mapper = mapper;
            _resultsHub.Mapper = mapper;
        }

        /// <summary>
        /// The result system code goes only to the category hub.
        /// </summary>
        private void PropagateResultSystemCode(IResultSystemCode resultSystemCode)
        {
            if (resultSystemCode is null)
                return;

            _categoryHub.ResultSystemCode = resultSystemCode;
        }

        /// <summary>
        /// The ranking factory goes only to the results hub.
        /// </summary>
        private void PropagateSegmentRankingCalcFactory(ISegmentRankingCalcFactory factory)
        {
            if (factory is null)
                return;

            _resultsHub.SegmentRankingCalcFactory = factory;
        }

        /// <summary>
        /// The segment rule factory reaches the competition, category and segment hubs. The base
        /// hub gets it through the competition hub.
        /// </summary>
        private void PropagateSegmentRuleFactory(ISegmentRuleFactory factory)
        {
            if (factory is null)
                return;

            _competitionHub.SegmentRuleFactory = factory;
            _categoryHub.SegmentRuleFactory = factory;
            _segmentHub.SegmentRuleFactory = factory;
        }

        /// <summary>
        /// Every hub receives the session manager. Any hub that was never given one fails as soon
        /// as it opens a database session.
        /// </summary>
        private void PropagateSessionManager(ISessionManager sessionManager)
        {
            if (sessionManager is null)
                return;

            _competitionHub.SessionManager = sessionManager;
            _categoryHub.SessionManager = sessionManager;
            _segmentHub.SessionManager = sessionManager;
            _peopleHub.SessionManager = sessionManager;
            _teamsHub.SessionManager = sessionManager;
            _clubsHub.SessionManager = sessionManager;
            _officialsHub.SessionManager = sessionManager;
            _nationsHub.SessionManager = sessionManager;
            _elementsHub.SessionManager = sessionManager;
            _competitorsHub.SessionManager = sessionManager;
            _layoutsHub.SessionManager = sessionManager;
            _resultsHub.SessionManager = sessionManager;
        }

        /// <summary>
        /// The setup manager goes to the competition and category hubs only.
        /// </summary>
        private void PropagateSetupManager(ISetupManager setupManager)
        {
            if (setupManager is null)
                return;

            _competitionHub.SetupManager = setupManager;
            _categoryHub.SetupManager = setupManager;
        }

        /// <summary>
        /// The validation manager is given only to the category hub.
        /// </summary>
        private void PropagateValidationManager(IValidationManager validationManager)
        {
            if (validationManager is null)
                return;

            _categoryHub.ValidationManager = validationManager;
        }

        /// <summary>
        /// The XML importer goes to the elements hub only.
        /// </summary>
        private void PropagateXmlImporter(IXmlImporter xmlImporter)
        {
            if (xmlImporter is null)
                return;

            _elementsHub.XmlImporter = xmlImporter;
        }
    }
}
