/*
 * Request for a victory ceremony display: the Place to show, an optional competitor id, the
 * segment id, and whether team members are shown.
 */
namespace ServiceContracts.ScoreBoard
{
  public class PresentVictoryCeremonyRequest
  {
    public Place PlaceToShow { get; set; }
    public int? CompetitorId { get; set; }
    public int SegmentId { get; set; }
    public bool ShowTeamMembers { get; set; }
  }
}
