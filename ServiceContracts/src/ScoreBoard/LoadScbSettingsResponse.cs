/*
 * Response that inherits the request's CompetitionId and adds the short, medium and long
 * scoreboard name lengths, held as strings.
 */
namespace ServiceContracts.ScoreBoard
{
  public class LoadScbSettingsResponse : LoadScbSettingsRequest
  {
    public virtual string ScoreboardShortNameLength { get; set; }
    public virtual string ScoreboardLongNameLength { get; set; }
    public virtual string ScoreboardMediumNameLength { get; set; }
  }
}
