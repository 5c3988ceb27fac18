/*
 * Request carrying the nation to save.
 */
namespace ServiceContracts.Settings
{
  public class SaveNationRequest
  {
    public NationDto Nation { get; set; }
  }
}
