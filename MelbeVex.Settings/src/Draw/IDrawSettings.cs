/*
 * Contract that reads the draw settings and saves them from a request, both returning a response.
 */
using ServiceContracts.Settings;

namespace MelbeVex.Settings.Draw
{
    public interface IDrawSettings
    {
        DrawSettingsResponse GetDrawSettings();
        DrawSettingsResponse SaveDrawSettings(DrawSettingsRequest request);
    }
}
