/*
 * Request that saves the three scoreboard name lengths, kept as strings, for the given
 * competition.
 */
namespace ServiceContracts.ScoreBoard
{
  public class SaveScbSettingsRequest
  {
    public int CompetitionId { get; set; }
    public string ScoreboardShortNameLength { get; set; }
    public string ScoreboardLongNameLength { get; set; }
    public string ScoreboardMediumNameLength { get; set; }
  }
}
