/*
 * Request for the legacy mode flag that adds nothing to Request.
 */
namespace ServiceContracts.Settings
{
  public class LegacyModeRequest: Request
  {
  }
}
