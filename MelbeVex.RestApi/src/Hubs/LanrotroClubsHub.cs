/*
 * Fetches the club list from an external competition API and upserts it into the local database
 * through NHibernate, reporting how each club fared. GetClubs sends a request built by
 * CreateAuthenticatedRequestAsync, deserializes the JSON and, when any clubs came back, passes
 * them to SaveClubsToDatabaseAsync, whose result is merged into the response. The save matches
 * incoming clubs to stored ones by external ID and commits each club in its own transaction on one
 * shared session.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.RestApi.Helpers;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using ServiceContracts.Lanrotro; // Where your DTOs live
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelbeVex.RestApi.Hubs;

public class LanrotroClubsHub : LanrotroBaseHub
{
    public LanrotroClubsHub(
        IConfigurationHelper configurationHelper)
        : base(configurationHelper) { }


    public async Task<GetClubsResponse> GetClubs()
    {
        var response = new GetClubsResponse();
        try
        {
            var request = await CreateAuthenticatedRequestAsync(HttpMethod.Get, "/api/competition/clubs");
            var apiResponse = await HttpClient.SendAsync(request);
            // The warning is applied before the status check, so it is recorded even when the next
            // line throws on an error status.
            ApplyApiCompatibilityWarning(response, apiResponse);
            apiResponse.EnsureSuccessStatusCode();

            var jsonContent = await apiResponse.Content.ReadAsStringAsync();
            // A JSON body of null deserializes to null and becomes an empty list, which skips
            // saving and returns no clubs.
            var clubs = JsonConvert.DeserializeObject<List<LanrotroClubDto>>(jsonContent) ?? new List<LanrotroClubDto>();
            if (clubs.Any()) {
                var saveResult = await SaveClubsToDatabaseAsync(clubs);
                ApplySaveResult(response, saveResult);
            }
            // All deserialized DTOs are returned, including any that failed to save.
            response.Clubs = clubs.Cast<object>().ToList();
            return response;
        }
        catch (Exception ex)
        {
            // Any failure, including a non-success status, yields a failed response instead of an
            // exception.
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    private async Task<LanrotroResponseSaveResult> SaveClubsToDatabaseAsync(List<LanrotroClubDto> clubs)
    {
        var result = new LanrotroResponseSaveResult { EntityType = "Club" };
        try
        {
            using (var session = SessionManager.GetSession())
            {
                // Clubs with an ID of zero or less are left out of the lookup, so they always take
                // the insert path.
                var clubIds = clubs.Where(c => c.ClubId > 0).Select(c => c.ClubId).ToList();
                var existingClubs = session.Query<Club>()
                    .Where(c => clubIds.Contains(c.ExternalClubId))
                    .ToList()
                    .ToDictionary(c => c.ExternalClubId);

                foreach (var lanrotroClub in clubs)
                {
                    using (var tx = session.BeginTransaction())
                    {
                        try
                        {
                            // Hitting continue disposes the transaction without a commit.
                            if (string.IsNullOrEmpty(lanrotroClub.ClubLongName))
                            {
                                result.FailureCount++;
                                // Repeated ClubIds in the input share one error key, so only the
                                // last message for that ID is kept.
                                result.EntityErrors[$"Club_{lanrotroClub.ClubId}"] = $"Club with ID {lanrotroClub.ClubId} has no name";
                                continue;
                            }
                            if (existingClubs.TryGetValue(lanrotroClub.ClubId, out var existingClub))
                            {
                                var currentShortName = existingClub.ShortName;
                                // The mapping overwrites the entity's fields from the DTO, so
                                // ShortName is restored afterwards to keep the stored value.
                                Mapper.Map(lanrotroClub, existingClub);
                                existingClub.ShortName = currentShortName; 
                                await session.UpdateAsync(existingClub);
                            }
                            else
                            {
                                var newClub = Mapper.Map<Club>(lanrotroClub);
                                await session.SaveAsync(newClub);
                            }
                            await tx.CommitAsync();
                            result.SuccessCount++;
                        }
                        catch (Exception ex)
                        {
                            await tx.RollbackAsync();
                            // Drop the failed state from the shared session so later commits do not re-flush it.
                            session.Clear();
                            result.FailureCount++;
                            result.EntityErrors[$"Club_{lanrotroClub.ClubId}"] = $"Club '{lanrotroClub.ClubLongName}' (ID: {lanrotroClub.ClubId}) failed: {ex.Message}";
                            }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Reached if the lookup fails, for example when ToDictionary meets a duplicate
            // ExternalClubId; the counts then reflect only the clubs processed before the failure.
            result.EntityErrors["_GeneralError"] = "Unexpected error in SaveClubsToDatabaseAsync: " + ex.Message;
        }
        return result;
    }
}
