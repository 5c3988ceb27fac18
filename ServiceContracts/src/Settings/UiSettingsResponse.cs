/*
 * Response that has the same navigation position field, through inheritance.
 */
namespace ServiceContracts.Settings
{
  public class UiSettingsResponse : UiSettingsRequest
  {
  }
}
