/*
 * Downloads the nation list from the remote competition API and mirrors it into the local Nation
 * table, matching records by nation code. GetNations sends the authenticated request, records any
 * API compatibility warning and deserializes the list. When the list is not empty, it hands it to
 * SaveNationsToDatabaseAsync and merges the per-item counts and errors into the response. Every
 * deserialized nation is returned to the caller, including those that failed to save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.RestApi.Helpers;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Linq;
using ServiceContracts.Lanrotro;

namespace MelbeVex.RestApi.Hubs
{
    /// <summary>
    /// SignalR Hub for LANROTRO Nations operations
    /// </summary>
    public class LanrotroNationsHub : LanrotroBaseHub
    {
        public LanrotroNationsHub(MelbeVex.Infrastructure.Common.IConfigurationHelper configurationHelper) 
            : base(configurationHelper)
        {
        }

        /// <summary>
        /// Get nations from API and save to database
        /// </summary>
        public async Task<GetNationsResponse> GetNations()
        {
            var response = new GetNationsResponse();

            try
            {
                // Get nations from API
                var httpRequest = await CreateAuthenticatedRequestAsync(HttpMethod.Get, "/api/competition/nations");
                var httpResponse = await HttpClient.SendAsync(httpRequest);
                // The warning is applied before EnsureSuccessStatusCode, so it is recorded on the
                // response even when the status check then throws.
                ApplyApiCompatibilityWarning(response, httpResponse);
                httpResponse.EnsureSuccessStatusCode();

                var json = await httpResponse.Content.ReadAsStringAsync();
                // A JSON body of null deserializes to null and is replaced by an empty list, which
                // skips the save and returns no nations.
                var nations = JsonConvert.DeserializeObject<List<LanrotroNationDto>>(json) ?? new List<LanrotroNationDto>();

                if (nations.Count > 0)
                {
                    // Save failures do not throw here; they arrive as counts and messages that
                    // ApplySaveResult copies onto the response.
                    var saveResult = await SaveNationsToDatabaseAsync(nations);
                    ApplySaveResult(response, saveResult);
                }

                response.Nations = nations.Cast<object>().ToList();
                return response;
            }
            catch (Exception ex)
            {
                // Network errors, non-success status codes and malformed JSON all end here with
                // Success false.
                response.Success = false;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Save nations to database
        /// </summary>
        private async Task<LanrotroResponseSaveResult> SaveNationsToDatabaseAsync(List<LanrotroNationDto> nations)
        {
            var result = new LanrotroResponseSaveResult { EntityType = "Nation" };

            try
            {
                if (nations == null || nations.Count == 0)
                    return result;

                using var session = SessionManager.GetSession();

                // Batch-load existing nations by code
                var nationCodes = nations.Where(n => !string.IsNullOrEmpty(n.Code)).Select(n => n.Code).ToList();
                // Existing rows for all incoming codes are loaded in one query instead of one
                // query per nation. ToDictionary throws if two rows share a NocCode, and the outer
                // catch then records a general error with nothing saved.
                var existingNations = session.Query<Nation>()
                    .Where(n => nationCodes.Contains(n.NocCode))
                    .ToList()
                    .ToDictionary(n => n.NocCode ?? string.Empty);

                foreach (var lanrotroNation in nations)
                {
                    // Each nation gets its own transaction, so a failure rolls back only that
                    // nation and earlier commits stay.
                    using var tx = session.BeginTransaction();
                    try
                    {
                        if (string.IsNullOrEmpty(lanrotroNation.Code))
                        {
                            // Empty codes count as failures but share one error key, so three such
                            // nations give FailureCount 3 and a single message.
                            result.FailureCount++;
                            result.EntityErrors["Nation_Empty"] = "Nation with empty code skipped";
                            continue;
                        }

                        if (existingNations.TryGetValue(lanrotroNation.Code, out var existingNation))
                        {
                            // Mapping onto the loaded instance updates it in place, keeping its
                            // identity, rather than creating a duplicate row.
                            Mapper.Map(lanrotroNation, existingNation);
                            await session.UpdateAsync(existingNation);
                        }
                        else
                        {
                            var newNation = Mapper.Map<Nation>(lanrotroNation);
                            await session.SaveAsync(newNation);
                        }

                        await tx.CommitAsync();
                        result.SuccessCount++;
                    }
                    catch (Exception ex)
                    {
                        await tx.RollbackAsync();
                        // Clearing the session drops the failed nation's pending changes, so they
                        // are not flushed again when the next nation commits.
                        session.Clear();
                        result.FailureCount++;
                        // Keys are built from the code, so if the same code fails twice only the
                        // last message is kept.
                        var key = $"Nation_{lanrotroNation.Code}";
                        result.EntityErrors[key] = $"Nation '{lanrotroNation.LongName}' (Code: {lanrotroNation.Code}) failed: {ex.Message}";
                    }
                }
            }
            catch (Exception ex)
            {
                // A general error leaves the counts as they were, so they reflect only the nations
                // processed before it.
                result.EntityErrors["_GeneralError"] = $"Unexpected error in SaveNationsToDatabaseAsync: {ex.Message}";
            }

            return result;
        }
    }
}
