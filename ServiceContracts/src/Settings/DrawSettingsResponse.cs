/*
 * Response with exactly the draw settings fields, gained by inheriting DrawSettingsRequest.
 */
namespace ServiceContracts.Settings
{
  public class DrawSettingsResponse : DrawSettingsRequest
  {
  }
}
