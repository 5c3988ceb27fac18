/*
 * Response carrying the nation as saved.
 */
namespace ServiceContracts.Settings
{
  public class SaveNationResponse
  {
    public NationDto SavedNation { get; set; }
  }
}
