using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.RestApi.Helpers;
using Microsoft.AspNetCore.SignalR;
using NHibernate.Linq;
using Newtonsoft.Json;
using ServiceContracts.Lanrotro;

namespace MelbeVex.RestApi.Hubs;

public class LanrotroPeopleHub : LanrotroBaseHub
{
    public LanrotroPeopleHub(IConfigurationHelper configurationHelper)
        : base(configurationHelper)
    {
    }

    // SignalR hub method to get all people from the external API
    public async Task<GetPeopleResponse> GetPeople()
    {
        var response = new GetPeopleResponse();

        try
        {
            // Create authenticated request to /api/competition/people (gets all people)
            var request = await CreateAuthenticatedRequestAsync(
                HttpMethod.Get,
                "/api/competition/people"
            );

            var httpResponse = await HttpClient.SendAsync(request);

            // The compatibility warning is applied before the status check, so it is set even when
            // the request then fails.
            ApplyApiCompatibilityWarning(response, httpResponse);

            httpResponse.EnsureSuccessStatusCode();

            var jsonString = await httpResponse.Content.ReadAsStringAsync();
            // Parse as List<LanrotroPersonDto> to preserve all fields (Club, Nation, etc.). A body
            // without a list ("null" or nothing) is a failure, so it deletes no stored person.
            var people = JsonConvert.DeserializeObject<List<LanrotroPersonDto>>(jsonString)
                ?? throw new InvalidOperationException("The people list is missing from the response.");

            // Saving errors are gathered in the save result rather than thrown, so a partial
            // failure still reaches the return below with Success left as set by ApplySaveResult.
            var saveResult = await SavePeopleToDatabaseAsync(people);
            ApplySaveResult(response, saveResult);

            // Also include raw data in response (for backward compatibility and client use)
            response.People = people.Cast<object>().ToList();

            return response;
        }
        catch (Exception ex)
        {
            // Only request or parsing failures reach here; the client gets the message and no
            // people list.
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Creates or updates an accreditation record for a person in the given competition setting.
    /// Marks the person as accredited and records the API's mainFunctionType as MainFunctionId.
    /// </summary>
    private static async Task CreateOrUpdateAccreditationAsync(
        NHibernate.ISession session,
        Person person,
        CompetitionSetting competitionSetting,
        string mainFunctionId)
    {
        Accreditation? accreditation = competitionSetting.PersonAccreditations
            .TryGetValue(person, out var existingAccreditation) ? existingAccreditation : null;

        // An existing accreditation is refreshed rather than replaced, so the same record is kept
        // across repeated imports.
        if (accreditation != null)
        {
            accreditation.AccreditationId = person.FederationId;
            accreditation.AccreditationStatus = AccreditationStatus.Active;
            accreditation.MainFunctionId = mainFunctionId ?? string.Empty;
            accreditation.Setting = competitionSetting;
        }
        else
        {
            var newAccreditation = new Accreditation
            {
                AccreditationId = person.FederationId,
                AccreditationStatus = AccreditationStatus.Active,
                Setting = competitionSetting,
                MainFunctionId = mainFunctionId ?? string.Empty
            };
            competitionSetting.PersonAccreditations[person] = newAccreditation;
        }

        await session.UpdateAsync(competitionSetting);
    }

    /// <summary>
    /// Returns the active CompetitionSetting: from the latest external competition event if one
    /// exists and has a setting, otherwise any competition setting marked IsCurrent=true.
    /// </summary>
    private static async Task<CompetitionSetting?> GetCurrentCompetitionSettingAsync(NHibernate.ISession session)
    {
        // The newest event with an external competition ID, by highest Id, wins; an event without
        // a setting falls through to any setting flagged current.
        var currentExternalEvent = await session.Query<CompetitionEvent>()
            .Where(c => c.ExternalCompetitionId != null)
            .OrderByDescending(c => c.Id)
            .FirstOrDefaultAsync();

        if (currentExternalEvent?.CompetitionSetting != null)
        {
            return currentExternalEvent.CompetitionSetting;
        }

        return await session.Query<CompetitionSetting>()
            .Where(cs => cs.IsCurrent)
            .FirstOrDefaultAsync();
    }

    private async Task<LanrotroResponseSaveResult> SavePeopleToDatabaseAsync(List<LanrotroPersonDto> people)
    {
        var result = new LanrotroResponseSaveResult { EntityType = "Person" };
        people ??= new List<LanrotroPersonDto>();

        try
        {
            using var session = SessionManager.GetSession();

            var currentCompetitionSetting = await GetCurrentCompetitionSettingAsync(session);

            // Clubs are kept only with a positive ID and a long name, and only the first entry per
            // ID is used when several people share a club.
            var distinctClubs = people
                .Where(p => p.Club != null && p.Club.ClubId > 0 && !string.IsNullOrEmpty(p.Club.ClubLongName))
                .Select(p => p.Club!)
                .GroupBy(c => c.ClubId)
                .Select(g => g.First())
                .ToList();
            var clubIds = distinctClubs.Select(c => c.ClubId).ToList();
            // Flat ClubIds are included in the lookup so people who reference an already stored
            // club by ID alone can still be linked.
            clubIds.AddRange(people.Where(p => p.ClubId != null && p.ClubId > 0).Select(p => p.ClubId!.Value));
            clubIds = clubIds.Distinct().ToList();

            var existingClubs = session.Query<Club>()
                .Where(c => clubIds.Contains(c.ExternalClubId))
                .ToList()
                .ToDictionary(c => c.ExternalClubId);

            foreach (var clubDto in distinctClubs)
            {
                using (var tx = session.BeginTransaction())
                {
                    try
                    {
                        if (existingClubs.TryGetValue(clubDto.ClubId, out var existingClub))
                        {
                            var shortName = existingClub.ShortName;
                            // The mapping overwrites every mapped field, so the locally kept short
                            // name is captured first and put back afterwards; without this each
                            // import would replace it with whatever the mapping produces.
                            Mapper.Map<LanrotroClubDto, Club>(clubDto, existingClub);
                            existingClub.ShortName = shortName;
                            await session.UpdateAsync(existingClub);
                        }
                        else
                        {
                            var newClub = Mapper.Map<Club>(clubDto);
                            await session.SaveAsync(newClub);
                            existingClubs[clubDto.ClubId] = newClub;
                        }

                        await tx.CommitAsync();
                    }
                    catch (Exception ex)
                    {
                        await tx.RollbackAsync();
                        // Drop the failed state from the shared session so later commits do not
                        // re-flush it, and load the competition setting again into it.
                        session.Clear();
                        currentCompetitionSetting = await GetCurrentCompetitionSettingAsync(session);
                        result.EntityErrors[$"Club_{clubDto.ClubId}"] = $"Club '{clubDto.ClubLongName}' (ID: {clubDto.ClubId}) failed: {ex.Message}";
                    }
                }
            }

            // Clubs are reloaded after the save loop so that people are linked only to clubs that
            // actually committed; a club whose transaction rolled back is left out here.
            existingClubs = session.Query<Club>()
                .Where(c => clubIds.Contains(c.ExternalClubId))
                .ToList()
                .ToDictionary(c => c.ExternalClubId);

            var countryCodes = people
                .Where(p => !string.IsNullOrEmpty(p.CountryCode))
                .Select(p => p.CountryCode)
                .Distinct()
                .ToList();

            var existingNations = session.Query<Nation>()
                .Where(n => countryCodes.Contains(n.NocCode))
                .ToList()
                .ToDictionary(n => n.NocCode);

            // Nations are never created here; each unknown country code is reported once as a
            // missing dependency and affected people are saved without a nation.
            foreach (var code in countryCodes.Where(code => !existingNations.ContainsKey(code)).ToList())
            {
                result.AddMissingDependency("Nation", code);
            }

            var personIds = people.Where(p => p.PersonId > 0).Select(p => p.PersonId).ToList();
            var existingPeople = session.Query<Person>()
                .Where(p => personIds.Contains(p.ExternalPersonId))
                .ToList()
                .ToDictionary(p => p.ExternalPersonId);

            foreach (var personDto in people)
            {
                // One transaction per person keeps a failing record from rolling back the others;
                // the failure is counted and reported under a key built from the external ID.
                using (var tx = session.BeginTransaction())
                {
                    try
                    {
                        var isNewPerson = !existingPeople.TryGetValue(personDto.PersonId, out var person);
                        Club? club = null;
                        // A nested club object takes precedence over the flat ClubId. A missing
                        // dependency is reported only for the flat ID, because a nested club that
                        // failed to save is reported with its own error and leaves the person
                        // without a club.
                        if (personDto.Club != null && personDto.Club.ClubId > 0)
                        {
                            existingClubs.TryGetValue(personDto.Club.ClubId, out club);
                        }
                        else if (personDto.ClubId != null && personDto.ClubId > 0)
                        {
                            if (!existingClubs.TryGetValue(personDto.ClubId.Value, out club))
                            {
                                result.AddMissingDependency("Club", personDto.ClubId.Value.ToString());
                            }
                        }

                        Nation? nation = null;
                        if (!string.IsNullOrEmpty(personDto.CountryCode))
                        {
                            existingNations.TryGetValue(personDto.CountryCode, out nation);
                        }

                        if (isNewPerson)
                        {
                            // New person
                            person = Mapper.Map<Person>(personDto);
                            person.Club = club;
                            person.Nation = nation;
                            await session.SaveAsync(person);
                            // A later listing of the same ID in this answer then updates this person
                            // instead of storing it a second time.
                            if (personDto.PersonId > 0) existingPeople[personDto.PersonId] = person;
                        }
                        else
                        {
                            // Existing person - update
                            Mapper.Map(personDto, person);
                            // The club and nation are always reassigned, even when null, so a
                            // person whose club or country is no longer listed loses that link.
                            person!.Club = club;
                            person.Nation = nation;
                            await session.UpdateAsync(person);
                        }

                        // Create accreditation for this person in the current competition, if one is active
                        if (!string.IsNullOrEmpty(person!.FederationId) && currentCompetitionSetting != null)
                        {
                            await CreateOrUpdateAccreditationAsync(session, person, currentCompetitionSetting,
                                LanrotroMainFunctionTypeCodec.ToMainFunctionId(personDto.MainFunctionType));
                        }

                        await tx.CommitAsync();
                        result.SuccessCount++;
                    }
                    catch (Exception ex)
                    {
                        await tx.RollbackAsync();
                        // Drop the failed state from the shared session so later commits do not
                        // re-flush it, and load the competition setting and the people again into it.
                        session.Clear();
                        currentCompetitionSetting = await GetCurrentCompetitionSettingAsync(session);
                        existingPeople = session.Query<Person>()
                            .Where(p => personIds.Contains(p.ExternalPersonId))
                            .ToList()
                            .ToDictionary(p => p.ExternalPersonId);
                        result.FailureCount++;
                        var personName = !string.IsNullOrEmpty(personDto.FirstName) || !string.IsNullOrEmpty(personDto.LastName)
                            ? $"{personDto.FirstName} {personDto.LastName}".Trim()
                            : "Unknown";
                        var entityKey = $"Person_{personDto.PersonId}";
                        result.EntityErrors[entityKey] = $"Person '{personName}' (ID: {personDto.PersonId}) failed: {ex.Message}";
                    }
                }
            }

            // Deletion runs after every person has been saved, so anyone with a positive external
            // ID who is absent from this import is removed. An empty list from the service
            // therefore deletes every imported person.
            await DeletePeopleMissingFromImportAsync(session, people, result);
        }
        catch (Exception ex)
        {
            // An error outside the per-record loops stops the rest of the import, including
            // deletion, while earlier committed records remain.
            result.EntityErrors["_GeneralError"] = $"Unexpected error in SavePeopleToDatabaseAsync: {ex.Message}";
        }

        return result;
    }

    private static async Task DeletePeopleMissingFromImportAsync(
        NHibernate.ISession session,
        List<LanrotroPersonDto> importedPeople,
        LanrotroResponseSaveResult result)
    {
        // Only positive IDs count as imported; a person sent with ID zero or below is saved but
        // never protects a stored record from deletion.
        var importedIds = importedPeople.Where(person => person.PersonId > 0).Select(person => person.PersonId).ToHashSet();

        var stalePeople = await session.Query<Person>()
            .Where(person => person.ExternalPersonId > 0)
            .ToListAsync();

        // Each stale person is deleted in its own transaction, so one failed delete is recorded
        // under its own key and the rest still go ahead.
        foreach (var stalePerson in stalePeople.Where(person => !importedIds.Contains(person.ExternalPersonId)))
        {
            using var tx = session.BeginTransaction();

            try
            {
                await LanrotroImportedRecordCleanup.DeleteImportedPersonAsync(session, await session.GetAsync<Person>(stalePerson.Id));
                await tx.CommitAsync();
            }
            catch (Exception ex)
            {
                await tx.RollbackAsync();
                // Drop the failed delete from the shared session so later commits do not flush it
                // again; each person is therefore read into the session again before its delete.
                session.Clear();
                var personName = $"{stalePerson.FirstName} {stalePerson.LastName}".Trim();
                result.EntityErrors[$"Person_Delete_{stalePerson.ExternalPersonId}"] =
                    $"Failed to delete person '{personName}' (ID: {stalePerson.ExternalPersonId}): {ex.Message}";
            }
        }
    }
}
