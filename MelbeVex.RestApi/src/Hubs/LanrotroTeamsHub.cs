/*
 * Fetches the synchronized team list from the LANROTRO API and upserts each team as a
 * SynchronizedTeam keyed by its team id as a string. Clubs, existing teams and nations are loaded
 * in one batched query each and then linked to each team. Every team is saved in its own
 * transaction, and a failure is recorded in the save result without stopping the others. Stored
 * teams with numeric ids that are absent from the import are then deleted along with their
 * entries. Any failure while fetching or parsing is returned as an unsuccessful response, not
 * thrown.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using System.Net.Http;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.RestApi.Helpers;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using NHibernate.Linq;
using Newtonsoft.Json;
using ServiceContracts.Lanrotro;

namespace MelbeVex.RestApi.Hubs;

/// <summary>
/// SignalR hub for retrieving synchronized team data from LANROTRO
/// </summary>
public class LanrotroTeamsHub : LanrotroBaseHub
{
    public LanrotroTeamsHub(IConfigurationHelper configurationHelper)
        : base(configurationHelper)
    {
    }

    /// <summary>
    /// Retrieves synchronized teams from LANROTRO and stores them in the database
    /// </summary>
    /// <returns>Standard response with the retrieved teams and the save result</returns>
    public async Task<GetTeamsResponse> GetTeams()
    {
        var response = new GetTeamsResponse();

        try
        {
            var request = await CreateAuthenticatedRequestAsync(
                HttpMethod.Get,
                "/api/competition/teams");

            var apiResponse = await HttpClient.SendAsync(request);

            // The warning is applied before the status check, so it stays on the response even
            // when a failed status throws.
            ApplyApiCompatibilityWarning(response, apiResponse);
            apiResponse.EnsureSuccessStatusCode();

            var content = await apiResponse.Content.ReadAsStringAsync();
            // A body without a list ("null" or nothing) is a failure, so it removes no stored team.
            var teams = JsonConvert.DeserializeObject<List<LanrotroTeamDto>>(content)
                ?? throw new InvalidOperationException("The teams list is missing from the response.");

            // Save errors do not throw; they arrive in saveResult and are copied onto the
            // response.
            var saveResult = await SaveTeamsToDatabaseAsync(teams);
            ApplySaveResult(response, saveResult);

            response.Teams = teams.Cast<object>().ToList();
            return response;
        }
        catch (Exception ex)
        {
            // A non-success status, a network error or bad JSON all end here, and Teams is left
            // unset.
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Saves synchronized teams to database using NHibernate in an independent session
    /// </summary>
    private async Task<LanrotroResponseSaveResult> SaveTeamsToDatabaseAsync(List<LanrotroTeamDto> teams)
    {
        var result = new LanrotroResponseSaveResult { EntityType = "SynchronizedTeam" };

        if (teams == null)
        {
            teams = new List<LanrotroTeamDto>();
        }

        try
        {
            using (var session = SessionManager.GetSession())
            {
                var clubIds = teams
                    .Where(team => team.ClubId != null && team.ClubId > 0)
                    .Select(team => team.ClubId!.Value)
                    .Distinct()
                    .ToList();

                // A single query fetches all referenced clubs, and it is skipped when no team
                // names a club.
                var clubsByExternalId = clubIds.Count == 0
                    ? new Dictionary<int, Club>()
                    : session.Query<Club>()
                        .Where(c => clubIds.Contains(c.ExternalClubId))
                        .ToList()
                        .ToDictionary(c => c.ExternalClubId);

                var federationIds = teams
                    .Where(team => team.TeamId > 0)
                    .Select(team => team.TeamId.ToString())
                    .ToList();

                // Existing teams are matched on FederationId, which holds the LANROTRO team id as
                // a string.
                var existingTeams = federationIds.Count == 0
                    ? new Dictionary<string, SynchronizedTeam>()
                    : session.Query<SynchronizedTeam>()
                        .Where(team => team.FederationId != null && federationIds.Contains(team.FederationId))
                        .ToList()
                        .ToDictionary(team => team.FederationId!);

                var countryCodes = teams
                    .Where(team => !string.IsNullOrEmpty(team.CountryCode))
                    .Select(team => team.CountryCode!)
                    .Distinct()
                    .ToList();

                var existingNations = countryCodes.Count == 0
                    ? new Dictionary<string, Nation>()
                    : session.Query<Nation>()
                        .Where(n => countryCodes.Contains(n.NocCode))
                        .ToList()
                        .ToDictionary(n => n.NocCode);

                // Each unknown country code is reported once; teams with that code are still saved
                // and keep their current nation.
                foreach (var missingNocCode in countryCodes.Where(code => !existingNations.ContainsKey(code)))
                {
                    result.AddMissingDependency("Nation", missingNocCode);
                }

                foreach (var lanrotroTeam in teams)
                {
                    // A transaction per team means one bad team rolls back only its own changes.
                    using var tx = session.BeginTransaction();
                    try
                    {
                        var federationId = lanrotroTeam.TeamId.ToString();

                        // An existing team is updated in place. A new one is saved and added to
                        // the dictionary, so a repeated team id later in the same list updates it
                        // instead of creating a second row.
                        if (existingTeams.TryGetValue(federationId, out var synchronizedTeam))
                        {
                            Mapper.Map(lanrotroTeam, synchronizedTeam);
                        }
                        else
                        {
                            synchronizedTeam = Mapper.Map<SynchronizedTeam>(lanrotroTeam);
                            await session.SaveAsync(synchronizedTeam);
                            existingTeams[federationId] = synchronizedTeam;
                        }

                        ResolveSynchronizedTeamClub(synchronizedTeam, lanrotroTeam, clubsByExternalId, result);
                        ResolveSynchronizedTeamNation(synchronizedTeam, lanrotroTeam, existingNations);

                        await session.SaveOrUpdateAsync(synchronizedTeam);
                        await tx.CommitAsync();
                        result.SuccessCount++;
                    }
                    catch (Exception ex)
                    {
                        // Clear drops everything the session tracks, including the failed team's
                        // pending changes, so the next team's commit does not flush them.
                        await tx.RollbackAsync();
                        session.Clear();
                        result.FailureCount++;
                        // The key holds the team id, so two failures for the same id keep only the
                        // last message.
                        string errorKey = $"SynchronizedTeam_{lanrotroTeam.TeamId}";
                        result.EntityErrors[errorKey] =
                            $"Synchronized team '{lanrotroTeam.TeamName}' (ID: {lanrotroTeam.TeamId}) failed: {ex.Message}";
                    }
                }

                // Stale teams are deleted even when some saves failed, using the same session.
                await DeleteTeamsMissingFromImportAsync(session, teams, result);
            }
        }
        catch (Exception ex)
        {
            // Only errors outside the per-team handling reach this catch; the counts gathered so
            // far are kept.
            result.EntityErrors["_GeneralError"] = $"Unexpected error in SaveTeamsToDatabaseAsync: {ex.Message}";
        }

        return result;
    }

    private static async Task DeleteTeamsMissingFromImportAsync(
        ISession session,
        List<LanrotroTeamDto> importedTeams,
        LanrotroResponseSaveResult result)
    {
        var importedFederationIds = importedTeams
            .Where(team => team.TeamId > 0)
            .Select(team => team.TeamId.ToString())
            .ToHashSet();

        // All stored teams with a federation id are loaded, not only those from this import.
        var staleTeams = session.Query<SynchronizedTeam>()
            .Where(team => team.FederationId != null)
            .ToList();

        foreach (var staleTeam in staleTeams)
        {
            // Only numeric ids are treated as LANROTRO teams: a stored "123" missing from the
            // import is deleted, while a non-numeric id such as "ABC" is always left.
            if (int.TryParse(staleTeam.FederationId, out _) && !importedFederationIds.Contains(staleTeam.FederationId!))
            {
                using var tx = session.BeginTransaction();
                try
                {
                    // The team's entries and their results are deleted first, then the team, all
                    // in this transaction.
                    await LanrotroImportedRecordCleanup.DeleteSynchronizedTeamAsync(session, staleTeam);
                    await tx.CommitAsync();
                }
                catch (Exception ex)
                {
                    // A failed delete is recorded as an error but does not add to FailureCount.
                    await tx.RollbackAsync();
                    result.EntityErrors[$"SynchronizedTeam_Delete_{staleTeam.FederationId}"] =
                        $"Failed to delete synchronized team '{staleTeam.Name}' " +
                        $"(ID: {staleTeam.FederationId}): {ex.Message}";
                }
            }
        }
    }

    private static void ResolveSynchronizedTeamNation(
        SynchronizedTeam synchronizedTeam,
        LanrotroTeamDto dto,
        Dictionary<string, Nation> nationsByNocCode)
    {
        // A missing or unknown country code leaves the team's current nation unchanged.
        if (string.IsNullOrEmpty(dto.CountryCode))
        {
            return;
        }

        if (nationsByNocCode.TryGetValue(dto.CountryCode, out var nation))
        {
            synchronizedTeam.Nation = nation;
        }
    }

    private static void ResolveSynchronizedTeamClub(
        SynchronizedTeam synchronizedTeam,
        LanrotroTeamDto dto,
        Dictionary<int, Club> clubsByExternalId,
        LanrotroResponseSaveResult result)
    {
        // A missing or non-positive club id leaves the team's current club unchanged.
        if (!dto.ClubId.HasValue || dto.ClubId.Value <= 0)
        {
            return;
        }

        if (clubsByExternalId.TryGetValue(dto.ClubId.Value, out var club))
        {
            synchronizedTeam.Club = club;
        }
        else
        {
            // An unknown club is reported as a missing dependency, and the team's club is left as
            // it was.
            result.AddMissingDependency("Club", dto.ClubId.Value.ToString());
        }
    }
}
