/*
 * Contracts for ceremonies within a competition event. CeremonyDto extends Identifier with a name,
 * a start and end time, and its event id. A save returns only the new or updated Identifier.
 * SaveSegmentRequest, which carries a segment's SegmentDetailDto, is also declared here.
 */
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;

namespace ServiceContracts.Events.Ceremony;

public class CeremonyDto : Identifier
{
    public DateTime EndDateTime { get; set; }
    public string Name { get; set; } = null!;
    public DateTime StartDateTime { get; set; }
    /// <summary>
    /// Links the ceremony to its competition event, the same id that GetCeremoniesRequest filters
    /// by.
    /// </summary>
    public int CompetitionEventId { get; set; }
}

public class DeleteCeremonyRequest
{
    public int Id { get; set; }
}

public class GetCeremoniesRequest
{
    public int CompetitionEventIdentifier { get; set; }
}

public class GetCeremonyResponse : Response
{
    public IList<CeremonyDto> Ceremonies { get; set; } = null!;
}

public class SaveCeremonyRequest
{
    public CeremonyDto Ceremony { get; set; } = null!;
}

public class SaveCeremonyResponse
{
    /// <summary>
    /// Only the identifier comes back; the saved ceremony itself is not returned.
    /// </summary>
    public Identifier CeremonyIdentifier { get; set; } = null!;
}

public class SaveSegmentRequest : Request
{
    public SegmentDetailDto Setting { get; set; } = null!;
}
