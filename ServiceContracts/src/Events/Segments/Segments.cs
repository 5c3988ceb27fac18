using ServiceContracts.Events.Entries;

namespace ServiceContracts.Events.Segments;

/// <summary>
/// Start-list entry sent when setting an order; StartListCompetitorDto and StartOrderResponse reuse
/// it, so fields added here appear in both.
/// </summary>
public class SetStartListCompetitorDto
{
    public int CompetitorId { get; set; }
    public decimal CurrentPersonalBest { get; set; }
    public decimal CurrentSeasonBest { get; set; }
    public bool EnableNoTimesCalculated { get; set; }
    public int Id { get; set; }
    /// <summary>
    /// Marking a competitor as Q for the next round independent of any calculated qualification like placing qualifications.
    /// </summary>
    public ManuallyQualificationMarkDto? ManuallyQualifiedForNextRound { get; set; }
    public bool NoTimesCalculated { get; set; }
    public int StartNumber { get; set; }
    public CompetitorStatus Status { get; set; }
}

public class SetStartOrderNextPatternDanceRequest
{
    public int SegmentId { get; set; }
}

/// <summary>
/// Position in StartOrder carries the order; StartNumber and Id travel with each entry but do not
/// set it.
/// </summary>
public class SetStartOrderRequest
{
    public int SegmentId { get; set; }
    /// <summary>
    /// This list has to be in the correct order, index 0 is the first competitor to start the dance.
    /// </summary>
    public IList<SetStartListCompetitorDto> StartOrder { get; set; } = null!;
}

/// <summary>
/// Read-side view of a start-list entry: adds display, draw-group and sort keys on top of the
/// fields a client may set.
/// </summary>
public class StartListCompetitorDto : SetStartListCompetitorDto
{
    public string? DisplayName { get; set; }

    public DrawGroupDto? DrawGroup { get; set; }

    public int DrawGroupNumber { get; set; }
    public string? DrawGroupString { get; set; }

    public PartDto? DrawSubGroup { get; set; }
    public string? DrawSubGroupString { get; set; }

    public string? Noc { get; set; }
    public string? NocSort { get; set; }

    /// <summary>
    /// To have a sort order based on the result of a previous segment.
    /// </summary>
    public int RankAfterPreviousSegment { get; set; }

    /// <summary>
    /// Team events can have different display names compared to other events.
    /// </summary>
    public string? ShortenedDisplayName { get; set; }
    /// <summary>
    /// Parallel to ShortenedDisplayName for team events, kept as a separate value rather than
    /// derived from it.
    /// </summary>
    public string? ShortenedTeamDisplayName { get; set; }
    public string? SortName { get; set; }
    public string? SortNameTeam { get; set; }
    public int SortOrder { get; set; }

    /// <summary>
    /// To have a sort order based on the result of a previous segment.
    /// </summary>
    public int SortOrderAfterPreviousSegment { get; set; }
    /// <summary>
    /// Team events can have different display names compared to other events.
    /// </summary>
    public string? TeamDisplayName { get; set; }

    public decimal TotalScore { get; set; }
    public int WorldRank { get; set; }
}

/// <summary>
/// Returns the base DTO, so display and sort fields of StartListCompetitorDto are not part of this
/// response.
/// </summary>
public class StartOrderResponse : Response
{
    /// <summary>
    /// True if the next segment (in the category and round) is a pattern dance - independent if it is a free dance/free skating or not.
    /// </summary>
    public bool NextSegmentIsPatternDance { get; set; }

    public IList<SetStartListCompetitorDto> StartOrder { get; set; } = null!;
}
