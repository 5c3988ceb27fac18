/*
 * Request naming the competition whose club settings are wanted.
 */
namespace ServiceContracts.Settings
{
  public class GetClubSettingsRequest
  {
    public int CompetitionId { get; set; }
  }
}
