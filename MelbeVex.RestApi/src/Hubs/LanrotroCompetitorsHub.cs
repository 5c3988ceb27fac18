/*
 * Imports the competitors of one category from the LANROTRO API into the NHibernate database and
 * answers a SignalR client with the outcome. GetCompetitors fetches and deserializes the list,
 * then SaveCompetitorsToDatabaseAsync picks or creates a Couple, Single or SynchronizedTeam for
 * each DTO according to the category type and creates or updates its Entry. It passes segment data
 * to ProcessSegmentInformationAsync, which in turn fills music and planned elements. All of this
 * shares one session, with one transaction per competitor, and afterwards entries of the category
 * that the cleanup helper does not keep are deleted, each in its own transaction.
 */
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Performance;
using static MelbeVex.Infrastructure.DomainModel.Performance.Music;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.RestApi.Helpers;
using NHibernate.Linq;
using ServiceContracts.Lanrotro;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.RestApi.Hubs;

/// <summary>
/// SignalR Hub for LANROTRO Competitors (Participants) integration
/// Extends base LANROTRO hub with competitors-specific functionality
/// </summary>
public class LanrotroCompetitorsHub : LanrotroBaseHub
{
    public LanrotroCompetitorsHub(IConfigurationHelper configurationHelper)
        : base(configurationHelper)
    {
    }

    /// <summary>
    /// Get competitors/participants for a specific category from LANROTRO API and save them to database
    /// </summary>
    /// <param name="request">Request containing category ID</param>
    /// <returns>GetCompetitorsResponse indicating successful save or failure</returns>
    public async Task<GetCompetitorsResponse> GetCompetitors(GetCompetitorsRequest request)
    {
        // Created before the try so the catch can mark this same object failed and still return
        // it, which means the SignalR caller receives an error message rather than a thrown
        // exception.
        var response = new GetCompetitorsResponse();

        try
        {
            // Create authenticated request
            var httpRequest = await CreateAuthenticatedRequestAsync(HttpMethod.Get,
                $"/api/competition/categories/{request.CategoryId}/competitors");

            // Send request to LANROTRO API
            var httpResponse = await HttpClient.SendAsync(httpRequest);
            // Runs before EnsureSuccessStatusCode, so whatever it records from the HTTP response
            // stays on the response object even when a non-success status then throws and the
            // catch returns it.
            ApplyApiCompatibilityWarning(response, httpResponse);
            // A non-success status throws here, which skips saving and deletion entirely; the
            // catch below reports its message.
            httpResponse.EnsureSuccessStatusCode();

            // Read response content
            var jsonContent = await httpResponse.Content.ReadAsStringAsync();

            // Deserialize to list of competitors; a body without a list ("null" or nothing) is a
            // failure, so it deletes no entry of the category.
            var competitors = JsonConvert.DeserializeObject<List<LanrotroCompetitorDto>>(jsonContent)
                ?? throw new InvalidOperationException("The competitors list is missing from the response.");

            // Save competitors to database
            var saveResult = await SaveCompetitorsToDatabaseAsync(competitors, request.CategoryId);

            // Apply save result to response
            ApplySaveResult(response, saveResult);

            // Return successful response for SignalR client
            response.Competitors = competitors.Cast<object>().ToList(); // Keep original data in the response
            // Reached even when some competitors failed to save, because
            // SaveCompetitorsToDatabaseAsync reports failures through its result instead of
            // throwing; the DTO list is returned as deserialized.
            return response;
        }
        catch (Exception ex)
        {
            // Errors that reach this catch come from outside the save step, for example network
            // errors, non-success statuses, malformed JSON or a missing list, because the save
            // method catches its own.
            response.Success = false;
            response.ErrorMessage = ex.Message;
            return response;
        }
    }

    /// <summary>
    /// Resolves the category by external id, loads all referenced people and teams in bulk, then
    /// processes each DTO in its own transaction and finally removes stale entries. Errors are
    /// collected in the returned result rather than thrown, keyed per competitor, couple person or
    /// team, or under "_GeneralError".
    /// </summary>
    private async Task<LanrotroResponseSaveResult> SaveCompetitorsToDatabaseAsync(List<LanrotroCompetitorDto> competitors, int categoryId)
    {
        var result = new LanrotroResponseSaveResult { EntityType = "Competitor" };

        // A null list is treated as empty, so the loop does nothing and only the stale-entry
        // cleanup runs, with empty id sets.
        if (competitors == null)
        {
            competitors = new List<LanrotroCompetitorDto>();
        }

        try
        {
            // One session serves the whole import; the lookups made below are reused for every
            // competitor and every transaction.
            using var session = SessionManager.GetSession();

            var category = await session.Query<Category>()
                .FirstOrDefaultAsync(c => c.ExternalCategoryId == categoryId);

            // Without a matching category nothing is imported or deleted; the result carries the
            // general error and a Category missing dependency.
            if (category == null)
            {
                result.EntityErrors["_GeneralError"] = $"Category with ExternalCategoryId {categoryId} not found";
                result.AddMissingDependency(nameof(Category), categoryId.ToString());
                return result;
            }

            // Only positive ids are kept, so null or zero values never reach the queries: ids [5,
            // null, 0, 8] give [5, 8].
            var personIds = competitors.Where(c => c.PersonId is > 0).Select(c => c.PersonId!.Value).ToList();
            // This list holds int? values because the select does not unwrap
            // RegisteredPartnerPersonId; the filter has already left only positive ones.
            var couplePartnerPersonIds = competitors
                .Where(c => c.RegisteredPartnerPersonId is > 0)
                .Select(c => c.RegisteredPartnerPersonId)
                .ToList();
            // Team ids become strings because SynchronizedTeam.FederationId is compared as text,
            // so TeamId 42 is matched against "42".
            var teamIds = competitors.Where(c => c.TeamId is > 0).Select(c => c.TeamId!.Value.ToString()).ToList();

            // Loads every referenced person and partner in one query; ToDictionary throws if two
            // people share an ExternalPersonId, and the outer catch turns that into a general
            // error before any competitor is saved.
            var existingPeople = session.Query<Person>()
                .Where(p => personIds.Contains(p.ExternalPersonId) || couplePartnerPersonIds.Contains(p.ExternalPersonId))
                .ToList()
                .ToDictionary(p => p.ExternalPersonId);

            // Same bulk lookup for teams, keyed by FederationId; a duplicate key fails the same
            // way.
            var existingTeams = session.Query<SynchronizedTeam>()
                .Where(t => teamIds.Contains(t.FederationId))
                .ToList()
                .ToDictionary(t => t.FederationId);

            // Each distinct person or partner id without a Person row is reported once, even if
            // several DTOs mention it: person ids [5, 8] and partner ids [8, 9] with only 5 stored
            // report 8 and 9.
            foreach (var id in personIds.Union(competitors.Where(c => c.RegisteredPartnerPersonId is > 0).Select(c => c.RegisteredPartnerPersonId!.Value)).Distinct().Where(id => !existingPeople.ContainsKey(id)))
            {
                result.AddMissingDependency(nameof(Person), id.ToString());
            }

            // teamIds is not made distinct, so a team id listed twice is passed here twice.
            foreach (var id in teamIds.Where(id => !existingTeams.ContainsKey(id)))
            {
                result.AddMissingDependency("Team", id);
            }

            // Couples are matched only through each DTO's main PersonId, on either side; partner
            // ids take no part in this lookup.
            var existingCouples = session.Query<Couple>()
                .Where(cp => personIds.Contains(cp.Lady.ExternalPersonId) ||
                           personIds.Contains(cp.Man.ExternalPersonId))
                .ToList();

            // Entries of the category are loaded once before the loop; entries created inside the
            // loop are not added to this list.
            var existingEntries = session.Query<Entry>()
                .Where(e => e.Category.Id == category.Id)
                .ToList();

            foreach (var lanrotroCompetitor in competitors)
            {
                // Each competitor gets its own transaction, so an exception rolls back only that
                // competitor's changes and the loop goes on with the next DTO.
                using var transaction = session.BeginTransaction();
                try
                {
                    // Stays null when no competitor is chosen, and then the entry, segment and
                    // coaches steps below are skipped.
                    Competitor? competitor = null;

                    // In couple categories the DTO's PersonId and RegisteredPartnerPersonId
                    // together name a Couple.
                    if (category.Type is Category.Types.Pairs or Category.Types.IceDance or Category.Types.UsCouples)
                    {
                        // A DTO in a couple category without a partner id leaves competitor null,
                        // so its transaction commits with no changes and counts toward
                        // SuccessCount.
                        if (lanrotroCompetitor.RegisteredPartnerPersonId.HasValue)
                        {
                            // Both people must already exist; a null PersonId throws here and is
                            // handled by the per-competitor catch.
                            if (existingPeople.TryGetValue(lanrotroCompetitor.PersonId!.Value, out var liftPartner) &&
                                existingPeople.TryGetValue(lanrotroCompetitor.RegisteredPartnerPersonId.Value, out var liftPartner2))
                            {
                                // Finds the couple holding PersonId on either side and replaces
                                // the other side when it differs from the registered partner.
                                // Example: PersonId 12 is Lady with Man 56 and the partner is 34,
                                // so Man becomes person 34 and the couple is updated; if 12 is
                                // Man, the Lady side is compared and replaced instead.
                                var couple = existingCouples.FirstOrDefault(cp => cp.Lady.ExternalPersonId == lanrotroCompetitor.PersonId ||
                                                                                  cp.Man.ExternalPersonId == lanrotroCompetitor.PersonId);
                                if (couple != null)
                                {
                                    if (couple.Lady.ExternalPersonId == lanrotroCompetitor.PersonId)
                                    {
                                        if (couple.Man.ExternalPersonId != lanrotroCompetitor.RegisteredPartnerPersonId.Value)
                                        {
                                            couple.Man = liftPartner2!;
                                            await session.UpdateAsync(couple);
                                        }
                                    }
                                    else if (couple.Lady.ExternalPersonId != lanrotroCompetitor.RegisteredPartnerPersonId.Value)
                                    {
                                        couple.Lady = liftPartner2!;
                                        await session.UpdateAsync(couple);
                                    }

                                    competitor = couple;
                                }
                                else
                                {
                                    // A new couple always takes PersonId's person as Lady and the
                                    // partner as Man.
                                    var newCouple = new Couple
                                    {
                                        Lady = liftPartner!,
                                        Man = liftPartner2!
                                    };

                                    await session.SaveAsync(newCouple);
                                    competitor = newCouple;
                                }
                            }
                            else
                            {
                                result.FailureCount++;
                                // Reports the first missing id: if the main person exists the
                                // partner is the missing one, otherwise PersonId is reported, even
                                // when both are absent.
                                var missingPersonId = existingPeople.ContainsKey(lanrotroCompetitor.PersonId!.Value)
                                    ? lanrotroCompetitor.RegisteredPartnerPersonId!.Value
                                    : lanrotroCompetitor.PersonId;
                                result.EntityErrors[$"Competitor_Couple_Person_{missingPersonId}"] =
                                    $"Person with ExternalPersonId {missingPersonId} not found for couple creation";
                            }
                        }
                    }
                    else if (category.Type is Category.Types.Men or Category.Types.Ladies or Category.Types.SoloIceDance or Category.Types.UsSingles)
                    {
                        // Single categories use only PersonId; any partner id is ignored.
                        if (existingPeople.TryGetValue(lanrotroCompetitor.PersonId!.Value, out var person))
                        {
                            // The Single is looked up by person with no category filter and
                            // created on first use, so an existing Single for that person is
                            // reused for this category's entry.
                            var single = await session.Query<Single>()
                                .FirstOrDefaultAsync(s => s.Person.ExternalPersonId == person.ExternalPersonId);

                            if (single == null)
                            {
                                single = new Single(person);
                                await session.SaveAsync(single);
                            }

                            competitor = single;
                        }
                        else
                        {
                            result.FailureCount++;
                            result.EntityErrors[$"Competitor_Person_{lanrotroCompetitor.PersonId}"] =
                                $"Person with ExternalPersonId {lanrotroCompetitor.PersonId} not found";
                            // Rolls back and skips the rest of the loop body, so no entry is
                            // created for a competitor whose person is unknown.
                            await transaction.RollbackAsync();
                            continue;
                        }
                    }
                    else
                    {
                        // Every other category type is handled as a team; a null TeamId throws
                        // here and is recorded by the catch below under
                        // Competitor_{PersonId}_{TeamId}.
                        if (existingTeams.TryGetValue(lanrotroCompetitor.TeamId!.Value.ToString(), out var syncTeam))
                        {
                            // Re-reads the team through the session by the federation id already
                            // found in the bulk lookup.
                            var team = await session.Query<SynchronizedTeam>().FirstOrDefaultAsync(s => s.FederationId == syncTeam.FederationId);

                            if (team == null)
                            {
                                team = new SynchronizedTeam();
                                await session.SaveAsync(team);
                            }

                            competitor = team;
                        }
                        else
                        {
                            result.FailureCount++;
                            result.EntityErrors[$"Competitor_SynchronizedTeam_{lanrotroCompetitor.TeamId}"] =
                                $"SynchronizedTeam with FederationId {lanrotroCompetitor.TeamId} not found";
                            await transaction.RollbackAsync();
                            continue;
                        }
                    }

                    if (competitor != null)
                    {
                        // For couples the entry is found through any couple containing PersonId,
                        // not through the competitor's id, so an entry made for an earlier pairing
                        // of the same person is reused; other competitors match by id.
                        var entry = competitor is Couple
                            ? existingEntries.FirstOrDefault(e => e.Competitor is Couple couple &&
                                                                  (couple.Lady.ExternalPersonId == lanrotroCompetitor.PersonId ||
                                                                   couple.Man.ExternalPersonId == lanrotroCompetitor.PersonId))
                            : existingEntries.FirstOrDefault(e => e.Competitor.Id == competitor.Id);

                        // A new entry starts Active; an existing entry keeps its status.
                        if (entry == null)
                        {
                            var newEntry = new Entry(competitor, category) { Status = EntryStatus.Active };

                            // WarmupGroupNumber becomes DrawGroupNumber only when it parses as an
                            // int: "3" sets 3, while "" or "A" leave a new entry without a group
                            // and an existing one unchanged.
                            if (!string.IsNullOrEmpty(lanrotroCompetitor.WarmupGroupNumber) &&
                                int.TryParse(lanrotroCompetitor.WarmupGroupNumber, out var drawGroup))
                            {
                                newEntry.DrawGroupNumber = drawGroup;
                            }

                            await session.SaveAsync(newEntry);
                            entry = newEntry;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(lanrotroCompetitor.WarmupGroupNumber) &&
                                int.TryParse(lanrotroCompetitor.WarmupGroupNumber, out var drawGroup))
                            {
                                entry.DrawGroupNumber = drawGroup;
                                await session.UpdateAsync(entry);
                            }
                        }

                        // Segment data is optional; without it the entry's results are not
                        // touched.
                        if (lanrotroCompetitor.ParticipantSegmentInformations != null && lanrotroCompetitor.ParticipantSegmentInformations.Any())
                        {
                            await ProcessSegmentInformationAsync(session, competitor, category, entry, lanrotroCompetitor.ParticipantSegmentInformations, result);
                        }

                        // Coaches text goes to both the normal and the TV field with no explicit
                        // update call, so storing it depends on the session tracking the
                        // competitor until the commit below.
                        competitor.CoachesString = lanrotroCompetitor.Coaches;
                        competitor.CoachesStringTv = lanrotroCompetitor.Coaches;
                    }

                    await transaction.CommitAsync();
                    result.SuccessCount++;
                }
                catch (Exception ex)
                {
                    // Any exception, including one from the commit itself, rolls back this
                    // competitor only and is recorded under a key built from PersonId and TeamId,
                    // either of which prints empty when null.
                    await transaction.RollbackAsync();
                    result.FailureCount++;
                    var entityKey = $"Competitor_{lanrotroCompetitor.PersonId}_{lanrotroCompetitor.TeamId}";
                    result.EntityErrors[entityKey] = $"Competitor (PersonID: {lanrotroCompetitor.PersonId}, TeamID: {lanrotroCompetitor.TeamId}) failed: {ex.Message}";
                }
            }

            // Runs after every DTO, whether or not it saved, and takes its ids from the whole
            // imported list; its own failures are recorded per entry and leave the counts
            // unchanged.
            await DeleteEntriesMissingFromImportAsync(session, category, competitors, result);
        }
        catch (Exception ex)
        {
            // The result is still returned with the counts reached so far, and competitors
            // committed before the error stay in the database.
            result.EntityErrors["_GeneralError"] = $"Unexpected error in SaveCompetitorsToDatabaseAsync: {ex.Message}";
        }

        return result;
    }
    /// <summary>
    /// Creates or completes a CompetitorResult for each segment named in the DTO and writes start
    /// order, bests, music and planned elements. One catch covers the whole loop, so an error stops
    /// the remaining segments of this competitor and is stored under the single
    /// "_SegmentProcessingError" key, where a later error overwrites it. It is not rethrown, so the
    /// caller's transaction still commits the work done up to that point.
    /// </summary>
    private async Task ProcessSegmentInformationAsync(NHibernate.ISession session, Competitor competitor,
        Category category, Entry entry, List<ParticipantSegmentInformationDto> segmentInformation, LanrotroResponseSaveResult result)
    {
        try
        {
            // All segments of the category are loaded once per call and then searched in memory.
            var categorySegments = await session.Query<Segment>()
                .Where(s => s.ParentCategory.Id == category.Id)
                .ToListAsync();

            foreach (var segmentInfo in segmentInformation)
            {
                // Non-positive segment ids and ids without a matching segment are skipped
                // silently; matching compares ExternalSegmentId with the id as text, so SegmentId
                // 7 matches "7".
                if (segmentInfo.SegmentId <= 0) continue;

                var segment = categorySegments.FirstOrDefault(s => s.ExternalSegmentId == segmentInfo.SegmentId.ToString());
                if (segment == null) continue; // Skip if segment not found

                var musicGroup = segment.GetMusicGroup();
                var competitorResult = entry.GetCompetitorResult(segment, competitor);

                if (competitorResult == null)
                {
                    // A new result gets an ExecutedProgram whose Result points back to it, so both
                    // sides of the link are set, and it is added to entry.Results before it is
                    // saved.
                    competitorResult = new CompetitorResult(entry, segment)
                    {
                        Competitor = competitor,
                        ExecutedProgram = new ExecutedProgram()
                    };

                    competitorResult.ExecutedProgram.Result = competitorResult;

                    entry.Results.Add(competitorResult);
                    await session.SaveAsync(competitorResult);
                }
                else if (competitorResult.ExecutedProgram == null)
                {
                    // A result that exists without an ExecutedProgram gets one here, linked back
                    // the same way.
                    competitorResult.ExecutedProgram = new ExecutedProgram
                    {
                        Result = competitorResult
                    };
                    await session.UpdateAsync(competitorResult);
                }

                // Music is written only for a non-empty name; otherwise the stored music stays as
                // it is.
                if (!string.IsNullOrEmpty(segmentInfo.MusicName))
                {
                    await ProcessMusicForSegmentAsync(session, competitor, segment, segmentInfo.MusicName, musicGroup);
                }

                // A missing or empty element list leaves the stored planned elements unchanged.
                if (segmentInfo.PlannedElements != null && segmentInfo.PlannedElements.Any())
                {
                    await ProcessPlannedElementsAsync(session, competitor, segment, segmentInfo.PlannedElements, category.Type);
                }

                // Process StartOrder, PersonalBest, SeasonBest
                if (segmentInfo.StartOrder is not null)
                {
                    // Each of these three values is written only when the DTO provides it, each
                    // with its own UpdateAsync call; absent values keep what is stored.
                    competitorResult.StartNumber = segmentInfo.StartOrder.Value;
                    await session.UpdateAsync(competitorResult);
                }

                if (segmentInfo.PersonalBest is not null)
                {
                    competitorResult.CurrentPersonalBest = segmentInfo.PersonalBest.Value;
                    await session.UpdateAsync(competitorResult);
                }

                if (segmentInfo.SeasonBest is not null)
                {
                    competitorResult.CurrentSeasonBest = segmentInfo.SeasonBest.Value;
                    await session.UpdateAsync(competitorResult);
                }
            }
        }
        catch (Exception ex)
        {
            result.EntityErrors["_SegmentProcessingError"] = $"Error processing segment information: {ex.Message}";
        }
    }

    /// <summary>
    /// Sets the music title for the short or free program of the competitor in the segment's music
    /// group; other segment types are ignored. An existing Music of that program type and group is
    /// renamed, otherwise a new one is created and added to the competitor's collection.
    /// </summary>
    private static async Task ProcessMusicForSegmentAsync(NHibernate.ISession session, Competitor competitor, Segment segment,
        string musicName, MusicGroup musicGroup)
    {
        var musicProgramType = segment.SegmentType switch
        {
            Segment.Types.Short => ProgramType.Short,
            Segment.Types.Free => ProgramType.Free,
            _ => (ProgramType?)null
        };

        if (musicProgramType == null) return;

        // The collection is created if null so that a new Music can be added to it.
        competitor.MusicCollection ??= new HashSet<Music>();

        var existingMusic = musicProgramType == ProgramType.Short
            ? competitor.GetShortMusic(musicGroup)
            : competitor.GetFreeMusic(musicGroup);

        if (existingMusic == null)
        {
            existingMusic = new Music
            {
                MusicProgramType = musicProgramType.Value,
                MusicGroup = musicGroup,
                Competitor = competitor
            };
            competitor.MusicCollection.Add(existingMusic);
        }

        existingMusic.Title = musicName;

        // An Id of 0 marks a Music not yet stored, which is saved; a stored one goes through
        // SaveOrUpdateAsync.
        if (existingMusic.Id == 0)
        {
            await session.SaveAsync(existingMusic);
        }
        else
        {
            await session.SaveOrUpdateAsync(existingMusic);
        }

        // The competitor is stored as well, so its collection holding the new Music is written
        // too.
        await session.SaveOrUpdateAsync(competitor);
    }

    /// <summary>
    /// Replaces the competitor's short or free planned element list with the given strings, each
    /// tagged with the element group for the category type and program.
    /// </summary>
    private static async Task ProcessPlannedElementsAsync(NHibernate.ISession session, Competitor competitor, Segment segment,
        List<string> plannedElementStrings, Category.Types? categoryType)
    {
        var isShortProgram = segment.SegmentType == Segment.Types.Short;

        var elementGroup = isShortProgram
            ? MelbeVex.Infrastructure.DtoConverter.AutoMapperExtensions.GetElementGroupShort(categoryType)
            : MelbeVex.Infrastructure.DtoConverter.AutoMapperExtensions.GetElementGroupFree(categoryType);

        // When the category type has no element group for this program, the stored list is left
        // untouched.
        if (elementGroup == ElementGroup.None)
        {
            return;
        }

        List<PlannedElement> plannedElements;

        // The existing list is emptied before the property is pointed at the new list built below.
        if (isShortProgram)
        {
            competitor.PlannedElementsShort ??= new List<PlannedElement>();
            competitor.PlannedElementsShort.Clear();
        }
        else
        {
            competitor.PlannedElementsFree ??= new List<PlannedElement>();
            competitor.PlannedElementsFree.Clear();
        }

        // Blank strings are dropped and the rest trimmed, keeping their order: [" 3A ", "",
        // "CCoSp4"] gives "3A" and "CCoSp4".
        plannedElements = plannedElementStrings.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => new PlannedElement
        {
            UnitName = s.Trim(),
            ElementGroup = elementGroup
        }).ToList();

        if (isShortProgram)
        {
            competitor.PlannedElementsShort = plannedElements;
        }
        else
        {
            competitor.PlannedElementsFree = plannedElements;
        }

        await session.SaveOrUpdateAsync(competitor);
    }

    /// <summary>
    /// Removes entries of the category that the import no longer lists. Person and partner ids
    /// share one set, and team ids form another as text. Each entry the cleanup helper does not
    /// keep is deleted in its own transaction, and a failed delete is rolled back, recorded under
    /// the entry id and does not stop the others.
    /// </summary>
    private static async Task DeleteEntriesMissingFromImportAsync(
        NHibernate.ISession session,
        Category category,
        List<LanrotroCompetitorDto> importedCompetitors,
        LanrotroResponseSaveResult result)
    {
        // Partner ids go into the same set as main person ids, so both are passed to the cleanup
        // as imported people.
        var importedPersonIds = importedCompetitors
            .Where(competitor => competitor.PersonId is > 0)
            .Select(competitor => competitor.PersonId!.Value)
            .Concat(importedCompetitors
                .Where(competitor => competitor.RegisteredPartnerPersonId is > 0)
                .Select(competitor => competitor.RegisteredPartnerPersonId!.Value))
            .ToHashSet();

        var importedTeamIds = importedCompetitors
            .Where(competitor => competitor.TeamId is > 0)
            .Select(competitor => competitor.TeamId!.Value.ToString())
            .ToHashSet();

        // Queried fresh, so entries created earlier in this import are part of the check.
        var existingEntries = await session.Query<Entry>()
            .Where(entry => entry.Category.Id == category.Id)
            .ToListAsync();

        // Which entries are kept is decided by LanrotroImportedRecordCleanup, using these person and
        // team id sets.
        var staleEntries = existingEntries.Where(entry => !LanrotroImportedRecordCleanup.ShouldKeepImportedEntry(entry, importedPersonIds, importedTeamIds));

        foreach (var staleEntry in staleEntries)
        {
            using var tx = session.BeginTransaction();
            try
            {
                await LanrotroImportedRecordCleanup.DeleteEntryAsync(session, staleEntry);
                await tx.CommitAsync();
            }
            catch (Exception ex)
            {
                await tx.RollbackAsync();
                result.EntityErrors[$"Competitor_Delete_{staleEntry.Id}"] =
                    $"Failed to delete competitor entry {staleEntry.Id}: {ex.Message}";
            }
        }
    }
}
