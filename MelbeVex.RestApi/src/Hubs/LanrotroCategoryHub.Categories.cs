/*
 * Pulls competition categories and their verification rules from the LANROTRO REST API and stores
 * them in the local NHibernate database under the latest imported competition. GetCategories and
 * GetCategory both deserialize the JSON and pass the DTOs to SaveCategoriesToDatabaseAsync. That
 * method upserts each category in its own transaction, hands segments to a LanrotroSegmentHub,
 * removes stale categories and saves a custom-levels setup. GetVerificationRules stores the XML as
 * a Validation and points the category's segments at it. The public methods catch exceptions and
 * report them on the response; the save helpers report them in a LanrotroResponseSaveResult.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Validator;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.Validator;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.RestApi.Helpers;
using NHibernate;
using NHibernate.Linq;
using Newtonsoft.Json;
using ServiceContracts.Setup;
using ServiceContracts.Lanrotro;
using ServiceContracts.Lanrotro.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelbeVex.RestApi.Hubs;

/// <summary>
/// The public methods read as the current competition the one with the highest Id among those with
/// a non-null ExternalCompetitionId. GetCategory does not pass a competition to the shared save
/// method, and GetCategoriesFromDatabase and the verification-rule save method apply the same rule.
/// </summary>
public class LanrotroCategoryHub : LanrotroBaseHub
{
    /// <summary>
    /// Built once in the constructor, but its mapper, session manager, logger and rule factory are
    /// copied from this hub at the start of every category save.
    /// </summary>
    private readonly LanrotroSegmentHub _segmentHub;

    public LanrotroCategoryHub(IConfigurationHelper configurationHelper) : base(configurationHelper)
    {
        // The segment hub is given the same configuration helper as this hub.
        _segmentHub = new LanrotroSegmentHub(configurationHelper);
    }

    /// <summary>
    /// Assigned from outside. Only the verification-rule save reads it; if it is null, the call
    /// there throws and the failure is reported as a general error.
    /// </summary>
    public IValidationManager ValidationManager { get; set; }

    /// <summary>
    /// Fetches the full category list, syncs the database with it (removing local categories and
    /// segments that are no longer listed) and returns the DTOs as plain objects.
    /// </summary>
    public async Task<GetCategoriesResponse> GetCategories()
    {
        var response = new GetCategoriesResponse();

        try
        {
            var request = await CreateAuthenticatedRequestAsync(HttpMethod.Get, "/api/competition/categories");

            var httpResponse = await HttpClient.SendAsync(request);
            // Called before the status check, so whatever it records on the response stays there
            // even when the status check throws.
            ApplyApiCompatibilityWarning(response, httpResponse);
            // A non-success status throws here. The catch below turns it into Success = false, and
            // the database is left untouched.
            httpResponse.EnsureSuccessStatusCode();

            var jsonContent = await httpResponse.Content.ReadAsStringAsync();

            // Parse categories first so they are available even if DB save fails. A body without a
            // list ("null" or nothing) is a failure, so it deletes no stored category.
            var categories = JsonConvert.DeserializeObject<List<LanrotroCategoryDto>>(jsonContent) 
                            ?? throw new InvalidOperationException("The categories list is missing from the response.");

            // Save categories to database and delete categories missing from LANROTRO.
            var saveResult = await SaveCategoriesToDatabaseAsync(categories, removeMissingCategories: true, removeMissingSegments: true);
            // The save method catches its own exceptions, so save problems arrive here as a result
            // object and the fetched categories are still returned below.
            ApplySaveResult(response, saveResult);

            // Convert from strongly-typed DTO to IList<object> for the response
            response.Categories = categories.Cast<object>().ToList();

            return response;
        }
        catch (Exception ex)
        {
            // Any HTTP, JSON or missing-list failure ends here, with the exception message as the
            // error text.
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Saves a list of LANROTRO categories to the database.
    /// Each category is saved independently to prevent one failure from rolling back others.
    /// </summary>
    internal async Task<LanrotroResponseSaveResult> SaveCategoriesToDatabaseAsync(
        List<LanrotroCategoryDto> categories,
        CompetitionEvent competitionEvent = null,
        bool removeMissingCategories = true,
        bool removeMissingSegments = true)
    {
        // Errors are collected in dictionaries on this result rather than thrown, so callers
        // always receive a result.
        var result = new LanrotroResponseSaveResult { EntityType = "Category" };

        // A null list counts as empty. With removeMissingCategories set, an empty import marks
        // every linked category that has an external id as stale and deletes it.
        categories ??= new List<LanrotroCategoryDto>();

        try
        {
            // One session serves the whole import, and each category, each deletion and the setup
            // save get their own transaction on it.
            using (var session = SessionManager.GetSession())
            {
                var currentCompetition = competitionEvent;

                // Fall back to the latest imported competition.
                if (currentCompetition == null)
                {
                    // The latest imported competition is the one with the highest Id among those
                    // that have an ExternalCompetitionId.
                    currentCompetition = await session.Query<CompetitionEvent>()
                        .Where(c => c.ExternalCompetitionId != null)
                        .OrderByDescending(c => c.Id)
                        .FirstOrDefaultAsync();
                }

                // If no competition found, return error
                if (currentCompetition == null)
                {
                    // No competition is not an exception: the result comes back with zero counts
                    // and this one general error.
                    result.EntityErrors["_GeneralError"] = "No competition found";
                    return result;
                }

                // Loaded once, before any saves. The list is used both to match imported IDs and
                // later to find stale rows, so categories created in this call are never in it.
                var existingCategories = await session.Query<Category>()
                    .Where(c => c.ParentEvent.Id == currentCompetition.Id)
                    .ToListAsync();

                // Only advanced when a DTO has no OrderInCompetition. Example: orders null, 5,
                // null give sort orders 1, 5, 2.
                var sortOrderIterator = 1;
                // Filled by the Where clause of the loop below as items are enumerated. Add
                // returns false for an ID already seen, so only the first DTO of a duplicated
                // CategoryId is processed. Example: IDs 7, 9, 7 process 7 and 9.
                var savedCategoryIds = new HashSet<int>();

                // Ensure the Mapper and SessionManager are set
                _segmentHub.Mapper = Mapper;
                // Copied here so that segment saves use the same session manager, mapper, logger
                // and rule factory this hub holds at the time of the call.
                _segmentHub.SessionManager = SessionManager;
                _segmentHub.LoggingWrapper = LoggingWrapper;
                _segmentHub.SegmentRuleFactory = SegmentRuleFactory;
                // A competition without a CompetitionSetting counts as not a youth competition.
                var isYouthCompetition = currentCompetition.CompetitionSetting?.IsYouthCompetition() == true;

                // Gathered for the custom-levels setup saved after the loop.
                var customLevels = new HashSet<CustomLevelDto>();
                foreach (var lanrotroCategory in categories.Where(lanrotroCategory => savedCategoryIds.Add(lanrotroCategory.CategoryId)))
                {
                    // The level is collected before the category's transaction, so it goes into
                    // the setup even if that category's save later fails.
                    if (!string.IsNullOrEmpty(lanrotroCategory.CustomCategoryLevel))
                    {
                        customLevels.Add(new CustomLevelDto() { Name = lanrotroCategory.CustomCategoryLevel, RscCode = GetEffectiveRscCode(lanrotroCategory, currentCompetition, lanrotroCategory.CategoryLevel, isYouthCompetition), CalculateFallDeduction = lanrotroCategory.CalculateFallDeduction, DisableFallInDeduction = lanrotroCategory.DisableFallInDeduction });
                    }

                    // Declared outside the transaction so that the segment step after it can tell
                    // whether a category object was produced.
                    Category? category = null;
                    // A failure rolls back only this category; categories committed earlier stay
                    // saved.
                    using (var tx = session.BeginTransaction())
                    {
                        try
                        {
                            // Search the current competition by LANROTRO category ID.
                            // If not found, create a new category.
                            var existingCategory = existingCategories
                                .FirstOrDefault(c => c.ExternalCategoryId == lanrotroCategory.CategoryId);

                            // Matching is by LANROTRO ID, and only among categories of the current
                            // competition.
                            if (existingCategory != null)
                            {
                                // Update the existing local row from the current LANROTRO source of truth.
                                category = existingCategory;
                                // The explicit assignments after this mapping call override
                                // whatever the mapping set for those fields.
                                Mapper.Map(lanrotroCategory, category);
                                // A null name is stored as an empty string. The create branch
                                // below leaves the name to the mapping.
                                category.Name = lanrotroCategory.Name ?? string.Empty;
                                category.ExternalCategoryId = lanrotroCategory.CategoryId;
                                category.Type = MapCategoryType(lanrotroCategory.CategoryType);
                                category.Level = MapCategoryLevel(lanrotroCategory.CategoryLevel);
                                category.CustomLevelName = lanrotroCategory.CustomCategoryLevel ?? string.Empty;
                                // A missing calculator type is mapped from the default value of
                                // the DTO's type.
                                category.CalculatorType = Mapper.Map<Category.CalculatorTypes>(lanrotroCategory.CalculatorType ?? default);
                                category.CodeIndex = lanrotroCategory.CodeIndex.MapToCodeIndex();
                                // The imported order wins; the counter is consumed only when it is
                                // absent.
                                category.SortOrder = lanrotroCategory.OrderInCompetition ?? sortOrderIterator++;
                                category.ParentEvent = currentCompetition;
                                // The row is already loaded in this session; Update is called
                                // explicitly before the commit.
                                await session.UpdateAsync(category);
                            }
                            else
                            {
                                // Create a new local category for the current competition.
                                category = Mapper.Map<Category>(lanrotroCategory);
                                category.ExternalCategoryId = lanrotroCategory.CategoryId;
                                category.Type = MapCategoryType(lanrotroCategory.CategoryType);
                                category.Level = MapCategoryLevel(lanrotroCategory.CategoryLevel);
                                category.CustomLevelName = lanrotroCategory.CustomCategoryLevel ?? string.Empty;
                                category.CalculatorType = Mapper.Map<Category.CalculatorTypes>(lanrotroCategory.CalculatorType ?? default);
                                category.CodeIndex = lanrotroCategory.CodeIndex.MapToCodeIndex();
                                category.SortOrder = lanrotroCategory.OrderInCompetition ?? sortOrderIterator++;
                                category.ParentEvent = currentCompetition;
                                // Cleared so that nothing the mapping placed in these collections
                                // is saved together with the new category.
                                category.Segments = null;
                                category.Entries = null;
                                category.OdfMessages = null;
                                category.PdfMessages = null;

                                await session.SaveAsync(category);
                            }

                            // SuccessCount counts categories only; segment outcomes are reported
                            // separately.
                            await tx.CommitAsync();
                            result.SuccessCount++;
                        }
                        catch (Exception exCategory)
                        {
                            // The object is evicted after rollback so that its pending changes are
                            // not flushed by later commits on the shared session.
                            await tx.RollbackAsync();
                            if (category != null)
                                session.Evict(category);

                            result.FailureCount++;
                            // Keyed by the LANROTRO category ID; the message repeats the name and
                            // ID for display.
                            result.CategoryErrors[lanrotroCategory.CategoryId] =
                                $"Category '{lanrotroCategory.Name}' (ID: {lanrotroCategory.CategoryId}) failed: {exCategory.Message}";
                            // A failed category skips its segments entirely.
                            continue;
                        }
                    }

                    // Runs only after the category's transaction committed. The segment hub
                    // receives the external category ID, not the entity.
                    if (lanrotroCategory.Segments != null && category != null)
                    {
                        var saveSegments = await _segmentHub.SaveSegmentsToDatabaseAsync(lanrotroCategory.Segments, lanrotroCategory.CategoryId, removeMissingSegments);
                        foreach (var segmentError in saveSegments.EntityErrors)
                        {
                            // Segment error keys look like "Segment_<id>": "Segment_42" goes into
                            // SegmentErrors under 42. A segment-level "_GeneralError" is copied as
                            // "_SegmentError" only the first time, and other keys are dropped.
                            if (int.TryParse(segmentError.Key.Replace("Segment_", ""), out int externalSegmentId))
                                result.SegmentErrors[externalSegmentId] = segmentError.Value;
                            else if (segmentError.Key == "_GeneralError" && !result.EntityErrors.ContainsKey("_SegmentError"))
                                result.EntityErrors["_SegmentError"] = segmentError.Value;
                        }
                    }
                }

                // Runs after all upserts. GetCategory passes false, because a single-category
                // fetch says nothing about other categories.
                if (removeMissingCategories)
                {
                    // The stale check compares against the whole input list, including duplicates
                    // and categories whose save failed, so a failed update does not cause a
                    // deletion.
                    await DeleteCategoriesMissingFromImportAsync(session, existingCategories, categories, result);
                }

                // Save custom levels setup if competition has a CompetitionSetting
                if (SetupManager != null && customLevels.Count > 0 && currentCompetition.CompetitionSetting != null)
                {
                    // The trimmed competition name is used both to build the setup and to derive
                    // the setup name stored on the competition.
                    var setupName = currentCompetition.Name?.Trim();
                    var season = currentCompetition.CompetitionSetting.Season;
                    var yearName = SetupManager.GetYearName(season);
                    // If GetYearName returns Y, the version is "Y.1".
                    var yearVersion = $"{yearName}.1";

                    // A null return means no setup needs saving, and the competition is left
                    // unchanged.
                    var customLevelsSetup = SetupManager.AddOrUpdateCustomLevelsSetup(customLevels.ToList(), season, setupName, yearVersion);

                    if (customLevelsSetup != null)
                    {
                        // A separate transaction after the category work, so a setup failure does
                        // not undo any category or segment changes.
                        using var setupTx = session.BeginTransaction();
                        try
                        {
                            // Validate setup content
                            var setupValidationError = SetupManager.CheckSetupSchema(customLevelsSetup.Content);
                            // A non-empty message means the content failed the schema. Throwing
                            // sends it through the rollback and error recording below.
                            if (!string.IsNullOrEmpty(setupValidationError))
                            {
                                throw new System.Xml.Schema.XmlSchemaException(setupValidationError);
                            }

                            await session.SaveOrUpdateAsync(customLevelsSetup);

                            // Also add the setup name to the competition's CustomSetupName
                            var competitionToUpdate = session.Get<CompetitionEvent>(currentCompetition.Id);
                            // The competition is re-read through the session before its
                            // CustomSetupName is changed.
                            if (competitionToUpdate != null)
                            {
                                var updatedSetupName = SetupManager.GetSetupName(setupName, yearVersion);
                                competitionToUpdate.CustomSetupName = updatedSetupName;
                                await session.UpdateAsync(competitionToUpdate);
                            }

                            await setupTx.CommitAsync();
                        }
                        catch (Exception exCustomSetup)
                        {
                            await setupTx.RollbackAsync();
                            // Setup failures are reported through these dedicated fields, not
                            // EntityErrors.
                            result.CompetitionSettingSaved = false;
                            result.CompetitionSettingError = $"Save custom levels setup failed: {exCustomSetup.Message}";
                            return result;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // An unexpected failure keeps any counts and per-category errors already recorded, and
            // adds this general message.
            result.EntityErrors["_GeneralError"] = $"Unexpected error in SaveCategoriesToDatabaseAsync: {ex.Message}";
        }

        return result;
    }

    /// <summary>
    /// Reads only the local database, with no API call, and returns ID and display-name pairs for
    /// the UI.
    /// </summary>
    public async Task<GetCategoriesFromDatabaseResponse> GetCategoriesFromDatabase()
    {
        var response = new GetCategoriesFromDatabaseResponse();

        try
        {
            using (var session = SessionManager.GetSession())
            {
                // First, get the current competition
                var competition = await session.Query<CompetitionEvent>()
                    .Where(c => c.ExternalCompetitionId != null)
                    .OrderByDescending(c => c.Id)
                    .FirstOrDefaultAsync();

                // The competition is chosen by the same latest-imported rule as the save method.
                if (competition != null)
                {
                    // Get Categories for that specific competition
                    var categories = competition.Categories
                        .OrderBy(c => c.SortOrder)
                        .ThenBy(c => c.Name)
                        .ToList();

                    // Categories are ordered by SortOrder, and by Name where sort orders tie.
                    foreach (var category in categories)
                    {
                        // Prefer the external category ID over the local Id
                        var externalCategoryId = category.ExternalCategoryId ?? category.Id;
                        
                        // Categories without an external ID are listed under their local database
                        // Id.
                        response.Categories.Add(new CategoryForUiDto 
                        { 
                            CategoryId = externalCategoryId,
                            DisplayName = category.Name ?? ""
                        });
                    }
                    
                    response.Success = true;
                }
                else
                {
                    response.Success = false;
                    // Reported as a failure, with a hint to import the competition first.
                    response.ErrorMessage = "No competition found in database. Please call GetCompetition first.";
                }
            }
        }
        catch (Exception ex)
        {
            response.Success = false;
            response.ErrorMessage = $"Error loading categories from database: {ex.Message}";
        }

        return response;
    }

    /// <summary>
    /// Fetches one category, stores it without touching other categories (its missing segments are
    /// still removed) and returns the DTO.
    /// </summary>
    public async Task<GetCategoryResponse> GetCategory(GetCategoryRequest request)
    {
        var response = new GetCategoryResponse();

        try
        {
            var httpRequest = await CreateAuthenticatedRequestAsync(HttpMethod.Get, $"/api/competition/categories/{request.CategoryId}");

            var httpResponse = await HttpClient.SendAsync(httpRequest);
            ApplyApiCompatibilityWarning(response, httpResponse);
            
            // Checked before EnsureSuccessStatusCode so that a 404 gets this specific message
            // instead of an exception.
            if (httpResponse.StatusCode == HttpStatusCode.NotFound)
            {
                response.Success = false;
                response.ErrorMessage = $"Category {request.CategoryId} not found";
                return response;
            }
            
            httpResponse.EnsureSuccessStatusCode();

            var jsonContent = await httpResponse.Content.ReadAsStringAsync();
            // A JSON "null" body gives null. Nothing is saved then, and Category is returned as
            // null.
            var category = JsonConvert.DeserializeObject<LanrotroCategoryDto>(jsonContent);

            // Keep direct category lookup behavior aligned with GetCategories.
            if (category != null)
            {
                var saveResult = await SaveCategoriesToDatabaseAsync(
                    new List<LanrotroCategoryDto> { category },
                    removeMissingCategories: false,
                    removeMissingSegments: true);

                ApplySaveResult(response, saveResult);
            }

            // Convert from strongly-typed DTO to object for the response
            response.Category = category;
            
            return response;
        }
        catch (Exception ex)
        {
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Downloads a category's verification rules as XML and stores them as a custom validation
    /// linked to the category's segments.
    /// </summary>
    public async Task<GetVerificationRulesResponse> GetVerificationRules(GetVerificationRulesRequest request)
    {
        var response = new GetVerificationRulesResponse();

        try
        {
            var httpRequest = await CreateAuthenticatedRequestAsync(HttpMethod.Get, $"/api/competition/categories/{request.CategoryId}/verificationRules");
            // The authenticated request may already carry an Accept header. It is removed first
            // because Headers.Add would otherwise append to it rather than replace it.
            if (httpRequest.Headers.Contains("Accept"))
            {
                httpRequest.Headers.Remove("Accept");
            }

            httpRequest.Headers.Add("Accept", "application/xml, text/xml, */*");

            var httpResponse = await HttpClient.SendAsync(httpRequest);
            ApplyApiCompatibilityWarning(response, httpResponse);
            httpResponse.EnsureSuccessStatusCode();

            var xmlContent = await httpResponse.Content.ReadAsStringAsync();

            // Nothing to save if the response is empty
            if (string.IsNullOrWhiteSpace(xmlContent))
            {
                // An empty body is not an error: the response is returned with no save performed
                // and VerificationRules not set.
                return response;
            }

            // Save verification rules to database
            var saveResult = await SaveVerificationRulesToDatabaseAsync(xmlContent, request.CategoryId);
            ApplySaveResult(response, saveResult);

            // The raw XML string is returned as the only list element.
            response.VerificationRules = new List<object> { xmlContent };
            return response;
        }
        catch (Exception ex)
        {
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Returns the RSC code to use for a category when saving custom categories.
    /// Prefers LanrotroCategoryDto.RscCode from the API response; otherwise calculates it from category level.
    /// </summary>
    internal string GetEffectiveRscCode(LanrotroCategoryDto lanrotroCategory, CompetitionEvent competitionEvent, CategoryLevelEnum? categoryLevel, bool isYouthCompetition = false)
    {
        // A null DTO yields null. An RscCode supplied by the API wins; otherwise the code is
        // derived from a temporary mapped Category.
        if (lanrotroCategory == null) return null;
        if (!string.IsNullOrEmpty(lanrotroCategory.RscCode))
            return lanrotroCategory.RscCode;
        // This Category is built only to query the result system code and is never saved to a
        // session.
        var categoryByCategoryLevel = Mapper.Map<MelbeVex.Infrastructure.DomainModel.Competition.Category>(lanrotroCategory);
        categoryByCategoryLevel.ParentEvent = competitionEvent;
        // If ResultSystemCode is not set, or returns null, the result is an empty string.
        return ResultSystemCode?.GetCategoryLevelRscName(categoryByCategoryLevel) ?? string.Empty;
    }

    /// <summary>
    /// Translates the API level enum into the domain enum. A null level returns the domain enum's
    /// default, which need not be Undefined; a value not listed maps to Undefined.
    /// </summary>
    internal Category.Levels MapCategoryLevel(CategoryLevelEnum? categoryLevel)
    {
        if (!categoryLevel.HasValue)
            return default;
        return categoryLevel.Value switch { 
            CategoryLevelEnum.Senior => Category.Levels.Senior,
            CategoryLevelEnum.Junior => Category.Levels.Junior,
            CategoryLevelEnum.SeniorElite12 => Category.Levels.SeniorElite12,
            CategoryLevelEnum.AdvancedNovice => Category.Levels.AdvancedNovice,
            CategoryLevelEnum.IntermediateNovice => Category.Levels.IntermediateNovice,
            CategoryLevelEnum.BasicNovice => Category.Levels.BasicNovice,
            CategoryLevelEnum.Adult => Category.Levels.Adult,
            CategoryLevelEnum.MixedAge => Category.Levels.MixedAge,
            CategoryLevelEnum.Masters => Category.Levels.Masters,
            CategoryLevelEnum.Custom => Category.Levels.Custom,
            _ => Category.Levels.Undefined, 
        };
    }
    /// <summary>
    /// Translates the API type enum into the domain enum. A null type returns the domain enum's
    /// default. Women maps to Ladies, and any value not listed maps to Adaptive.
    /// </summary>
    internal Category.Types MapCategoryType(CategoryTypeEnum? categoryType)
    {
        if (!categoryType.HasValue)
            return default;

        return categoryType.Value switch { 
            CategoryTypeEnum.Women => Category.Types.Ladies,
            CategoryTypeEnum.Men => Category.Types.Men,
            CategoryTypeEnum.Pairs => Category.Types.Pairs,
            CategoryTypeEnum.IceDance => Category.Types.IceDance,
            CategoryTypeEnum.SynchronizedSkating => Category.Types.SynchronizedSkating,
            CategoryTypeEnum.SoloIceDance => Category.Types.SoloIceDance,
            CategoryTypeEnum.UsfsSingles => Category.Types.UsSingles,
            CategoryTypeEnum.UsfsCouples => Category.Types.UsCouples,
            CategoryTypeEnum.UsfsTeams => Category.Types.UsTeams,
            _ => Category.Types.Adaptive,
        };
    }

    /// <summary>
    /// The LANROTRO category list is treated as the current competition schema.  Any
    /// local category linked to this competition but absent from the import is stale
    /// and is removed.
    /// </summary>
    private static async Task DeleteCategoriesMissingFromImportAsync(
        ISession session,
        List<Category> existingCategories,
        List<LanrotroCategoryDto> importedCategories,
        LanrotroResponseSaveResult result)
    {
        // IDs come from every imported DTO, so duplicates and failed saves still protect their
        // local rows. Local categories without an ExternalCategoryId are never treated as stale.
        var importedIds = importedCategories.Select(category => category.CategoryId).ToHashSet();
        var staleCategories = existingCategories
            .Where(category => category.ExternalCategoryId.HasValue && !importedIds.Contains(category.ExternalCategoryId.Value))
            .ToList();

        foreach (var staleCategory in staleCategories)
        {
            // One transaction per deletion, so a failed delete is rolled back alone and the
            // remaining stale categories are still processed.
            using var tx = session.BeginTransaction();
            try
            {
                await LanrotroImportedRecordCleanup.DeleteCategoryAsync(session, staleCategory);
                await tx.CommitAsync();
            }
            catch (Exception ex)
            {
                await tx.RollbackAsync();
                // Keyed by external ID when present, otherwise by the local Id.
                result.CategoryErrors[staleCategory.ExternalCategoryId ?? staleCategory.Id] =
                    $"Failed to delete category '{staleCategory.Name}' " +
                    $"(ID: {staleCategory.ExternalCategoryId}): {ex.Message}";
            }
        }
    }

    /// <summary>
    /// Checks the XML against the schema, reads its version, then upserts a Validation named from
    /// the category's type and level and switches all of that category's segments to use it.
    /// </summary>
    private async Task<LanrotroResponseSaveResult> SaveVerificationRulesToDatabaseAsync(string xmlContent, int categoryId)
    {
        var result = new LanrotroResponseSaveResult { EntityType = "VerificationRules" };

        try
        {
            // Invalid XML stops here, before any session is opened.
            var verificationError = ValidationManager.CheckValidationSchema(xmlContent);
            if (!string.IsNullOrEmpty(verificationError))
            {
                result.EntityErrors["_GeneralError"] = $"Invalid XML: {verificationError}";
                return result;
            }

            // The version is part of the validation name built below, so XML without one is
            // rejected.
            var version = ValidationManager.GetValidationVersion(xmlContent);
            if (string.IsNullOrEmpty(version))
            {
                result.EntityErrors["_GeneralError"] = $"Invalid XML: Could not find version in custom validation";
                return result;
            }

            using (var session = SessionManager.GetSession())
            {
                using (var tx = session.BeginTransaction())
                {
                    // Find the category by External ID within the current competition
                    var currentCompetition = await session.Query<CompetitionEvent>()
                        .Where(c => c.ExternalCompetitionId != null)
                        .OrderByDescending(c => c.Id)
                        .FirstOrDefaultAsync();
                    // If there is no current competition, or no category with this external ID in
                    // it, nothing is written and the result carries no error.
                    var category = currentCompetition == null ? null : await session.Query<Category>()
                        .Where(c => c.ExternalCategoryId == categoryId && c.ParentEvent.Id == currentCompetition.Id)
                        .FirstOrDefaultAsync();

                    if (category != null)
                    {
                        // Uses the custom level name when present, otherwise the level enum name.
                        // Example: type Men with custom level "Open" gives "Men Open".
                        var levelString = string.IsNullOrEmpty(category.CustomLevelName) ? EnumUtils.SplitPascalCase(category.Level.ToString()) : category.CustomLevelName;
                        var typeString = EnumUtils.SplitPascalCase(category.Type.ToString()) + " " + levelString;
                        // Trim removes the trailing space left when the level string is empty.
                        typeString = typeString.Trim();

                        var validationName = ValidationManager.GetValidationName(typeString, version);
                        // Looked up by name as its identifier. An existing validation gets only
                        // new Content; its Title and Version stay as they were.
                        var existingValidation = session.Get<Validation>(validationName);

                        if (existingValidation == null)
                        {
                            existingValidation = new Validation { Name = validationName, Title = typeString, Version = version, Content = xmlContent };
                        }
                        else
                        {
                            existingValidation.Content = xmlContent;
                        }

                        await session.SaveOrUpdateAsync(existingValidation);

                        // Every segment of the category is switched to the custom rule, and any
                        // earlier custom validation name is overwritten.
                        foreach (var segment in category.Segments)
                        {
                            segment.VerificationRule = VerificationRule.Custom;
                            segment.CustomValidationName = validationName;
                            await session.SaveOrUpdateAsync(segment);
                        }
                    }

                    // The validation and segment updates commit together, so a failure in either
                    // leaves neither saved.
                    await tx.CommitAsync();
                }
            }
        }
        catch (Exception ex)
        {
            // Schema, version and database failures all surface as _GeneralError; no partial save
            // is reported.
            result.EntityErrors["_GeneralError"] = $"Unexpected error in SaveVerificationRulesToDatabaseAsync: {ex.Message}";
        }

        return result;
    }
}
