/*
 * Request carrying the navigation position setting.
 */
namespace ServiceContracts.Settings
{
  public class UiSettingsRequest
  {
    public NavigationPosition NavigationPosition { get; set; }
  }
}
