/*
 * Contracts for officials at two levels. At competition level, SetCompetitionOfficialDto is an
 * Identifier with an optional function, and CompetitionOfficialDto adds person details and
 * participation for reads. At segment level, SaveSegmentOfficial is an Identifier with an official
 * type, an optional index and a NationIsIsu flag, and SegmentOfficialDto adds person details.
 * SegmentOfficialPlaceholderDto has the type and index but no identity, so it describes the slots
 * a segment offers. Requests are keyed by integer CompetitionId or SegmentId.
 */
using ServiceContracts.Athletes;
using ServiceContracts.Settings;

namespace ServiceContracts.Events.Officials;

public class CompetitionOfficialDto : SetCompetitionOfficialDto
{
    public DateTime BirthDate { get; set; }

    public string DisplayName { get; set; } = null!;
    public string FederationId { get; set; } = null!;
    public string FirstName { get; set; } = null!;

    public PersonGender Gender { get; set; }

    public string LastName { get; set; } = null!;
    public string NocCode { get; set; } = null!;

    /// <summary>
    /// Read-only detail here; it is not part of the SetCompetitionOfficialDto that saves send.
    /// </summary>
    public string Participation { get; set; } = null!;
}

public class SetCompetitionOfficialDto : Identifier
{
    /// <summary>
    /// Nullable, so an official can be listed for a competition without a function.
    /// </summary>
    public virtual OfficialFunctionDto? Function { get; set; }
}

public class GetOfficialsForCompetitionRequest
{
    public int CompetitionId { get; set; }
}

public class GetOfficialsForCompetitionResponse
{
    public IList<CompetitionOfficialDto> Officials { get; set; } = null!;
}

public class GetSegmentOfficialsPlaceholderRequest
{
    public int SegmentId { get; set; }
}

public class GetSegmentOfficialsPlaceholderResponse
{
    public IList<SegmentOfficialPlaceholderDto> Officials { get; set; } = null!;
}

public class GetSegmentOfficialsRequest
{
    public int SegmentId { get; set; }
}

public class GetSegmentOfficialsResponse
{
    public IList<SegmentOfficialDto> Officials { get; set; } = null!;
}

public class SaveOfficialForCompetitionRequest
{
    public int CompetitionId { get; set; }
    /// <summary>
    /// Items are the base type, so only the identifier and function are sent.
    /// </summary>
    public IList<SetCompetitionOfficialDto> Officials { get; set; } = null!;
}

public class SaveSegmentOfficial : Identifier
{
    public bool NationIsIsu { get; set; }
    /// <summary>
    /// Nullable, so a slot of a given type may have no index.
    /// </summary>
    public int? OfficialIndex { get; set; }

    public SegmentOfficialType OfficialType { get; set; }
}

public class SaveSegmentOfficialsRequest
{
    /// <summary>
    /// Each item pairs an official's identity with the type and index of the slot they fill.
    /// </summary>
    public List<SaveSegmentOfficial> Officials { get; set; } = null!;
    public int SegmentId { get; set; }
}

public class SegmentOfficialDto : SaveSegmentOfficial
{
    public DateTime BirthDate { get; set; }

    public string DisplayName { get; set; } = null!;
    public string FirstName { get; set; } = null!;

    public PersonGender Gender { get; set; }

    public string LastName { get; set; } = null!;
    public string NocCode { get; set; } = null!;
}

/// <summary>
/// Has no identity, only the type and optional index, so it describes a slot rather than a person.
/// </summary>
public class SegmentOfficialPlaceholderDto
{
    public int? OfficialIndex { get; set; }

    public SegmentOfficialType OfficialType { get; set; }
}
