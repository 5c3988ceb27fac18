/*
 * Contract that reads the UI settings and saves them from a request, both returning a response.
 */
using ServiceContracts.Settings;

namespace MelbeVex.Settings.UserInterface
{
    public interface IUiSettings
    {
        UiSettingsResponse GetUiSettings();
        UiSettingsResponse SaveUiSettings(UiSettingsRequest request);
    }
}
