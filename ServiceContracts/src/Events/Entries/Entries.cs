/*
 * Contracts for the entries of a category or team competition. SaveEntryDto holds the shared entry
 * data: identity, draw group and subgroup, NOC, names for display and sorting, status and world
 * ranking. Person, couple, team and synchronized team entries extend it with their own name
 * fields. Read requests and responses return lists of those subtypes, while save requests send
 * base SaveEntryDto lists for a category or a team competition. Draw group counts come in
 * GetDrawGroupInfoResponse. Ids are checked with DataAnnotations Range attributes, which only take
 * effect when the object is validated.
 */
using System.ComponentModel.DataAnnotations;
using ServiceContracts.Athletes;
using ServiceContracts.Settings;

namespace ServiceContracts.Events.Entries;

public class AddCoupleToCategoryRequest
{
    public int CategoryId { get; set; }
    /// <summary>
    /// Adds an existing couple to a category by their two ids.
    /// </summary>
    public int CoupleId { get; set; }
}

public class CoupleEntryDto : SaveEntryDto
{
    public string? Name { get; set; }
}

public class GetDrawGroupInfoResponse : Response
{
    /// <summary>
    /// Draw group figures for a category, returned as plain counts alongside the group numbers.
    /// </summary>
    public int EarlierPart { get; set; }
    public int LastGroupToSkate { get; set; }
    public int RemainingSkaters { get; set; }
    public int SecondLastGroupToSkate { get; set; }
    public int SkatersNotRanked { get; set; }
    public int SkatersRanked { get; set; }
}

public class GetEntriesCoupleResponse
{
    public IList<CoupleEntryDto> Entries { get; set; } = null!;
}

public class GetEntriesRequest : Request
{
    /// <summary>
    /// This Range allows any value from 0 up; only negative ids fail validation.
    /// </summary>
    [Range(0, int.MaxValue, ErrorMessage = "CategoryId must be > 0.")]
    public int CategoryId { get; set; }
}

public class GetEntriesSingleResponse : Response
{
    public IList<PersonEntryDto> Entries { get; set; } = null!;
}

public class GetEntriesSynchronizedTeamResponse
{
    public IList<SynchronizedTeamEntryDto> Entries { get; set; } = null!;
}

public class GetEntriesTeamRequest
{
    /// <summary>
    /// With a minimum of 1, a zero or negative id fails validation.
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "TeamCompetitionId must be > 0.")]
    public int TeamCompetitionId { get; set; }
}

public class GetEntriesTeamResponse : Response
{
    public IList<TeamEntryDto> Entries { get; set; } = null!;
}

public class GetResultSystemCodeResponse : Response
{
    public string? ResultSystemCode { get; set; }
}

public class PersonEntryDto : SaveEntryDto
{
    public DateTime? BirthDate { get; set; }
    public string? FirstName { get; set; }
    public PersonGender Gender { get; set; }
    public string? LastName { get; set; }
}

public class SaveEntriesRequest
{
    /// <summary>
    /// Minimum 1, so an id of 0 fails validation.
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "CategoryId must be > 0.")]
    public int CategoryId { get; set; }

    /// <summary>
    /// Items are typed as the base SaveEntryDto, so subtype fields such as names are not part of a
    /// save.
    /// </summary>
    public IList<SaveEntryDto> Entries { get; set; } = null!;
}

public class SaveEntriesTeamRequest
{
    public IList<SaveEntryDto> Entries { get; set; } = null!;

    [Range(1, int.MaxValue, ErrorMessage = "TeamCompetitionId must be > 0.")]
    public int TeamCompetitionId { get; set; }
}

/// <summary>
/// Base for all entry kinds. It holds the draw, sorting, status and ranking data shared by people,
/// couples and teams.
/// </summary>
public class SaveEntryDto
{
    public string DisplayName { get; set; } = null!;

    /// <summary>
    /// Non-nullable here, unlike DrawSubGroup, so every entry carries a draw group value.
    /// </summary>
    public DrawGroupDto DrawGroup { get; set; }

    public int DrawGroupNumber { get; set; }

    public PartDto? DrawSubGroup { get; set; }

    /// <summary>
    /// Identifies the entry being saved or shown.
    /// </summary>
    public Identifier Entry { get; set; } = null!;

    public string NocCode { get; set; } = null!;

    /// <summary>
    /// Kept separately from NocCode so entries can be sorted by it.
    /// </summary>
    public string NocSort { get; set; } = null!;

    public string ShortenedDisplayName { get; set; } = null!;
    public string SortName { get; set; } = null!;
    public int SortOrder { get; set; }
    public EntryStatusDto Status { get; set; }

    public int WorldRank { get; set; }
    /// <summary>
    /// Stored as a decimal because points can be fractional, while WorldRank is a whole number.
    /// </summary>
    public decimal WorldRankPoints { get; set; }
}

public class SynchronizedTeamEntryDto : SaveEntryDto
{
    public string? Name { get; set; }
}

public class TeamEntryDto : SaveEntryDto
{
    public string? Name { get; set; }
}
