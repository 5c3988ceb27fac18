/*
 * Request naming, by id, the competition whose scoreboard settings are to be loaded.
 */
namespace ServiceContracts.ScoreBoard
{
  public class LoadScbSettingsRequest
  {
    public virtual int CompetitionId { get; set; }
  }
}
