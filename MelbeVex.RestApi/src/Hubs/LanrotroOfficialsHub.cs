/*
 * Pulls the officials list from the LANROTRO competition endpoint and records each official's
 * functions against the newest competition event that has an external competition id. It then
 * removes that competition's officials whose person is not in the import. GetOfficials drives the
 * flow: an authenticated GET, then the compatibility warning, status check and deserialization,
 * then SaveOfficialsToDatabaseAsync, whose outcome is applied to the response. The save uses one
 * session, preloads people and existing official rows into dictionaries, and commits each imported
 * official in its own transaction. Deletion runs last, in the same session, after all inserts.
 */
using ServiceContracts.Lanrotro;
using Microsoft.AspNetCore.SignalR;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.Common;
using ServiceContracts.Lanrotro.Enums;
using MelbeVex.RestApi.Helpers;
using Newtonsoft.Json;
using NHibernate;

namespace MelbeVex.RestApi.Hubs
{
    /// <summary>
    /// Hub that imports the competition's officials from the LANROTRO service into the most recent
    /// competition that has an external id.
    /// </summary>
    public class LanrotroOfficialsHub : LanrotroBaseHub
    {
        public LanrotroOfficialsHub(IConfigurationHelper configurationHelper) : base(configurationHelper)
        {
        }

        /// <summary>
        /// Get officials data from LANROTRO API
        /// </summary>
        public async Task<GetOfficialsResponse> GetOfficials()
        {
            var response = new GetOfficialsResponse();

            try
            {
                var request = await CreateAuthenticatedRequestAsync(HttpMethod.Get, "/api/competition/officials");
                var httpResponse = await HttpClient.SendAsync(request);
                // The warning is applied before the status check, so it stays on the response even
                // when a non-success status sends control to the catch below.
                ApplyApiCompatibilityWarning(response, httpResponse);

                // A non-success status throws here, so nothing is saved or deleted and the caller
                // gets Success false with the exception message.
                httpResponse.EnsureSuccessStatusCode();

                var responseContent = await httpResponse.Content.ReadAsStringAsync();
                // A body without a list ("null" or nothing) is a failure, so it never reaches the
                // delete step.
                var officials = JsonConvert.DeserializeObject<List<LanrotroOfficialDto>>(responseContent)
                               ?? throw new InvalidOperationException("The officials list is missing from the response.");

                // Save to database
                var saveResult = await SaveOfficialsToDatabaseAsync(officials);
                // The save catches its own exceptions, so partial failures still reach this point
                // and the fetched list is returned alongside the save outcome.
                ApplySaveResult(response, saveResult);

                // The response carries the DTOs as fetched, not the stored rows.
                response.Officials = officials.Cast<object>().ToList();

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
        /// Map LanrotroOfficialTypeEnum to OfficialFunction
        /// </summary>
        private static OfficialFunction MapOfficialTypeToFunction(OfficialTypeEnum officialType)
        {
            // Any type not listed maps to Unknown, and since rows are matched by function, several
            // such types for one person yield a single Unknown row.
            return officialType switch
            {
                OfficialTypeEnum.Referee => OfficialFunction.Referee,
                OfficialTypeEnum.Judge => OfficialFunction.Judge,
                OfficialTypeEnum.TechnicalController => OfficialFunction.TechnicalController,
                OfficialTypeEnum.TechnicalSpecialist => OfficialFunction.TechnicalSpecialist,
                OfficialTypeEnum.AssistantTechnicalSpecialist => OfficialFunction.AssistantTechnicalSpecialist,
                OfficialTypeEnum.DataOperator => OfficialFunction.DataOperator,
                OfficialTypeEnum.ReplayOperator => OfficialFunction.ReplayOperator,
                _ => OfficialFunction.Unknown
            };
        }

        /// <summary>
        /// Save officials to database
        /// </summary>
        private async Task<MelbeVex.RestApi.Helpers.LanrotroResponseSaveResult> SaveOfficialsToDatabaseAsync(
            List<LanrotroOfficialDto> officials)
        {
            var result = new MelbeVex.RestApi.Helpers.LanrotroResponseSaveResult { EntityType = "Official" };

            // With an empty list nothing is inserted, and the delete step then removes every
            // official of the competition whose person has a positive external id.
            if (officials == null)
            {
                officials = new List<LanrotroOfficialDto>();
            }

            try
            {
                using ISession session = SessionManager.GetSession();

                // Find the most recent competition to use for setting context
                var currentCompetition = session.Query<CompetitionEvent>()
                    .Where(c => c.ExternalCompetitionId != null)
                    .OrderByDescending(c => c.Id)
                    .FirstOrDefault();

                // With no matching competition, or one without a setting, the method returns
                // before any insert or delete.
                if (currentCompetition?.CompetitionSetting == null)
                {
                    result.EntityErrors["_GeneralError"] = "No competition found with ExternalCompetitionId to assign officials to";
                    result.AddMissingDependency("Competition", "ExternalCompetitionId");
                    return result;
                }

                // Preload all Person records that officials reference
                // This is the critical optimization - single batch query instead of N queries
                var personIds = officials.Where(o => o.PersonId > 0).Select(o => o.PersonId).Distinct().ToList();
                // Ids of zero or less are left out of this single query, so their DTOs fail the
                // lookup below and count as failures. ToDictionary needs ExternalPersonId to be
                // unique among the matched people; a duplicate throws into the outer catch.
                var existingPeople = session.Query<Person>()
                    .Where(p => personIds.Contains(p.ExternalPersonId))
                    .ToList()
                    .ToDictionary(p => p.ExternalPersonId);

                // Track missing Person dependencies
                foreach (var id in personIds.Where(id => !existingPeople.ContainsKey(id)).ToList())
                {
                    // Each distinct missing id is recorded once, while every DTO carrying it is
                    // counted as a failure; an id listed twice gives one missing dependency and
                    // two failures.
                    result.AddMissingDependency("Person", id.ToString());
                }

                // Preload existing OfficialInCompetition records for this competition
                var existingOfficials = session.Query<OfficialInCompetition>()
                    .Where(o => o.CompetitionSetting.Id == currentCompetition.CompetitionSetting.Id)
                    .ToList()
                    .GroupBy(o => o.Person.ExternalPersonId)
                    .ToDictionary(g => g.Key, g => g.ToList());

                foreach (var officialDto in officials)
                {
                    // Each official gets its own transaction, so one failure does not undo
                    // officials already committed.
                    using var tx = session.BeginTransaction();
                    try
                    {
                        // Use cached Person - no DB hit
                        if (!existingPeople.TryGetValue(officialDto.PersonId, out var person))
                        {
                            result.FailureCount++;
                            result.EntityErrors[$"Official_{officialDto.PersonId}"] =
                                $"Person with ExternalPersonId {officialDto.PersonId} not found";
                            await tx.RollbackAsync();
                            continue;
                        }

                        // Get existing federations for this person from cache
                        if (!existingOfficials.TryGetValue(officialDto.PersonId, out var existingFederations))
                        {
                            existingFederations = new List<OfficialInCompetition>();
                            // Storing the new list lets a later DTO with the same PersonId see
                            // rows created in this run instead of inserting them again.
                            existingOfficials[officialDto.PersonId] = existingFederations;
                        }

                        // Process each official type in the array
                        foreach (var officialType in officialDto.OfficialType)
                        {
                            var function = MapOfficialTypeToFunction(officialType);
                            // Existing rows are matched by function only and never updated. A
                            // function dropped from an official's types is not removed here,
                            // because the delete step works by person. For example, existing Judge
                            // and import [Judge, Referee] adds one Referee row.
                            var existingFederation = existingFederations.FirstOrDefault(o => o.Function == function);

                            if (existingFederation == null)
                            {
                                // Create new OfficialInCompetition
                                var federation = new OfficialInCompetition
                                {
                                    Person = person,
                                    CompetitionSetting = currentCompetition.CompetitionSetting,
                                    Function = function
                                };

                                await session.SaveAsync(federation);
                                // Adding to the cache keeps a type repeated in the same array from
                                // creating a second row.
                                existingFederations.Add(federation);
                            }
                        }

                        await tx.CommitAsync();
                        // Counts DTOs, not rows, so an official whose types all existed, or whose
                        // type list is empty, still counts as one success.
                        result.SuccessCount++;
                    }
                    catch (Exception ex)
                    {
                        await tx.RollbackAsync();
                        result.FailureCount++;
                        result.EntityErrors[$"Official_{officialDto.PersonId}"] =
                            $"Official (PersonID: {officialDto.PersonId}) failed: {ex.Message}";
                    }
                }

                // Runs even when some inserts failed and uses the whole import list, so a listed
                // person whose insert failed keeps their existing rows.
                await DeleteOfficialsMissingFromImportAsync(session, currentCompetition, officials, result);
            }
            catch (Exception ex)
            {
                // Only the general error is set here; counts gathered before the exception are
                // kept in the result.
                result.EntityErrors["_GeneralError"] = $"Unexpected error in SaveOfficialsToDatabaseAsync: {ex.Message}";
            }

            return result;
        }

        private static async Task DeleteOfficialsMissingFromImportAsync(
            ISession session,
            CompetitionEvent currentCompetition,
            List<LanrotroOfficialDto> importedOfficials,
            MelbeVex.RestApi.Helpers.LanrotroResponseSaveResult result)
        {
            // Only positive ids are kept, so rows whose person has a non-positive external id can
            // never match and are spared by the check below.
            var importedPersonIds = importedOfficials
                .Where(official => official.PersonId > 0)
                .Select(official => official.PersonId)
                .ToHashSet();
            // Re-queried rather than taken from the cache, so rows committed earlier in this run
            // are included and kept.
            var existingOfficials = session.Query<OfficialInCompetition>()
                .Where(official => official.CompetitionSetting.Id == currentCompetition.CompetitionSetting.Id)
                .ToList();

            foreach (var staleOfficial in existingOfficials)
            {
                // For example, import ids {5, 7} with rows for people 5, 9 and 0 deletes only
                // person 9's rows. Each of those rows is deleted separately.
                if (staleOfficial.Person.ExternalPersonId <= 0 ||
                    importedPersonIds.Contains(staleOfficial.Person.ExternalPersonId))
                {
                    continue;
                }

                using var tx = session.BeginTransaction();
                try
                {
                    await session.DeleteAsync(staleOfficial);
                    await tx.CommitAsync();
                }
                catch (Exception ex)
                {
                    await tx.RollbackAsync();
                    // A failed delete is recorded only in the error map; success and failure
                    // counts are unchanged, and a second failure for the same person overwrites
                    // the first message.
                    result.EntityErrors[$"Official_Delete_{staleOfficial.Person.ExternalPersonId}"] =
                        $"Failed to delete official (PersonID: {staleOfficial.Person.ExternalPersonId}): {ex.Message}";
                }
            }
        }

    }
}
