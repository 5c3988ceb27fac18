/*
 * Deletes imported competition records through an NHibernate session, removing each record from
 * the parent collections it is loaded into before deleting it. Dependents go first: a category's
 * segments and entries, an entry's competitor results, and a person's official assignments and the
 * entries of every single and couple built on that person. The methods begin and commit no
 * transaction, so the caller decides how the deletes are grouped. ShouldKeepImportedEntry
 * separately decides whether an entry's competitor still appears in an import.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate;
using NHibernate.Linq;

namespace MelbeVex.RestApi.Helpers;

internal static class LanrotroImportedRecordCleanup
{
    public static async Task DeleteCategoryAsync(ISession session, Category category)
    {
        // The collections are copied because the delete helpers remove items from these same
        // collections, and changing a collection while iterating it throws.
        foreach (var segment in category.Segments.ToList())
        {
            await DeleteSegmentAsync(session, segment);
        }

        foreach (var entry in category.Entries.ToList())
        {
            await DeleteEntryAsync(session, entry);
        }

        // The category is removed from its event's collection so the loaded event no longer holds
        // a deleted object.
        category.ParentEvent?.Categories?.Remove(category);
        await session.DeleteAsync(category);
    }

    public static async Task DeleteEntryAsync(ISession session, Entry entry)
    {
        // Results are found by query on the entry's id, so results that were never loaded into a
        // segment's collection are deleted too.
        var results = await session.Query<CompetitorResult>()
            .Where(result => result.Entry.Id == entry.Id)
            .ToListAsync();

        foreach (var result in results)
        {
            result.ParentSegment?.CompetitorResults?.Remove(result);
            await session.DeleteAsync(result);
        }

        entry.Category?.Entries?.Remove(entry);
        entry.Competitor?.EntriesInCategories?.Remove(entry);
        await session.DeleteAsync(entry);
    }

    public static async Task DeleteImportedPersonAsync(ISession session, Person person)
    {
        var segmentOfficials = await session.Query<OfficialInSegment>()
            .Where(official => official.Person.Id == person.Id)
            .ToListAsync();

        // Assignments are removed from their segment's collection before each delete, as with
        // results above.
        foreach (var official in segmentOfficials)
        {
            official.Segment?.Officials?.Remove(official);
            await session.DeleteAsync(official);
        }

        var competitionOfficials = await session.Query<OfficialInCompetition>()
            .Where(official => official.Person.Id == person.Id)
            .ToListAsync();

        foreach (var official in competitionOfficials)
        {
            await session.DeleteAsync(official);
        }

        var singles = await session.Query<MelbeVex.Infrastructure.DomainModel.Athletes.Single>()
            .Where(single => single.Person.Id == person.Id)
            .ToListAsync();

        // Singles are not deleted here, only their entries; a couple is deleted after its entries
        // because the person row goes away.
        foreach (var single in singles)
        {
            await DeleteEntriesForCompetitorAsync(session, single.Id);
        }

        // A couple matches when the person is either partner.
        var couples = await session.Query<Couple>()
            .Where(couple => couple.Lady.Id == person.Id || couple.Man.Id == person.Id)
            .ToListAsync();

        foreach (var couple in couples)
        {
            await DeleteEntriesForCompetitorAsync(session, couple.Id);
            await session.DeleteAsync(couple);
        }

        await session.DeleteAsync(person);
    }

    public static async Task DeleteSegmentAsync(ISession session, Segment segment)
    {
        segment.ParentCategory?.Segments?.Remove(segment);
        await session.DeleteAsync(segment);
    }

    public static async Task DeleteSynchronizedTeamAsync(
        ISession session,
        SynchronizedTeam team)
    {
        await DeleteEntriesForCompetitorAsync(session, team.Id);
        await session.DeleteAsync(team);
    }

    /// <summary>
    /// Returns true to keep. A competitor with no external id was not imported and is always kept;
    /// otherwise it is kept only when its id is in the imported set. Example: a single whose person
    /// has ExternalPersonId 42 is kept for {42} and dropped for {7}.
    /// </summary>
    public static bool ShouldKeepImportedEntry(
        Entry entry,
        HashSet<int> importedPersonIds,
        HashSet<string> importedTeamIds)
    {
        switch (entry.Competitor)
        {
            case MelbeVex.Infrastructure.DomainModel.Athletes.Single single:
                return single.Person.ExternalPersonId <= 0 ||
                       importedPersonIds.Contains(single.Person.ExternalPersonId);

            case Couple couple:
            {
                int ladyExternalId = couple.Lady?.ExternalPersonId ?? 0;
                int manExternalId = couple.Man?.ExternalPersonId ?? 0;

                // A couple is kept when neither partner has an external id or when either one was
                // imported. Example: lady 5 and man 0 with {5} gives true, with an empty set
                // false.
                return (ladyExternalId <= 0 && manExternalId <= 0) ||
                       importedPersonIds.Contains(ladyExternalId) ||
                       importedPersonIds.Contains(manExternalId);
            }

            // Cases are tested in order, so a competitor that matches SynchronizedTeam never
            // reaches the Team case.
            case SynchronizedTeam synchronizedTeam:
                return string.IsNullOrEmpty(synchronizedTeam.FederationId) ||
                       importedTeamIds.Contains(synchronizedTeam.FederationId);

            case Team team:
                // The integer id is turned into a string to look it up in the same set used for
                // synchronized team ids.
                return team.ExternalTeamId <= 0 ||
                       importedTeamIds.Contains(team.ExternalTeamId.ToString());

            // Any other competitor kind is kept.
            default:
                return true;
        }
    }

    private static async Task DeleteEntriesForCompetitorAsync(ISession session, int competitorId)
    {
        var entries = await session.Query<Entry>()
            .Where(entry => entry.Competitor.Id == competitorId)
            .ToListAsync();

        foreach (var entry in entries)
        {
            await DeleteEntryAsync(session, entry);
        }
    }
}
