/*
 * Lists the statuses an entry can have, by fixed numbers; 11 is skipped. Only values 0 to 7 carry
 * a Description, the short code shown for them.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

/// <summary>
/// Three statuses share the description "WD", so the description alone does not identify the
/// status.
/// </summary>
public enum EntryStatus
{
    [Description("Active")]
    Active = 0,

    [Description("WD")]
    EntryWithdrawn = 1,

    [Description("DSQ")]
    Disqualified = 2,

    [Description("DQB")]
    DisqualifiedForUnsportsmanlike = 3,

    [Description("WD")]
    WithdrawnQualification = 4,

    [Description("WD")]
    WithdrawnFinal = 5,

    [Description("NQ")]
    NotQualified = 6,

    [Description("WD")]
    WithdrawnInClub = 7,

    /// <summary>
    /// From here on no Description is set; Canceled (8) and Cancelled (13) are distinct values, so
    /// a lookup by name must match the spelling exactly.
    /// </summary>
    Canceled = 8,
    Inactive = 9,
    Removed = 10,
    Accredited = 12,
    Cancelled = 13,
    Deleted = 14,
    OutDueToRankingGroup = 15,
    Advanced = 16,
    Eliminated = 17,
    EventSelectedTeam = 18,
    TOP_HEAT = 19,
    InPreEntryInformation = 20,
    InMemberCheck = 21,
    InReinstateCheck = 22,
}
