/*
 * Reads list tool settings, and saves them from a request that returns the resulting settings.
 */
using ServiceContracts.Print;

namespace MelbeVex.Print.Settings
{
    public interface IListToolSettings
    {
        ListToolSettingsResponse GetListToolSettings();

        ListToolSettingsResponse SaveListToolSettings(ListToolSettingsRequest request);
    }
}
