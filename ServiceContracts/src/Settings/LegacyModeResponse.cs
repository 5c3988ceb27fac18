/*
 * Response carrying whether legacy mode is on.
 */
namespace ServiceContracts.Settings
{
  public class LegacyModeResponse: Response
  {
    public bool IsLegacyMode { get; set; }
  }
}
