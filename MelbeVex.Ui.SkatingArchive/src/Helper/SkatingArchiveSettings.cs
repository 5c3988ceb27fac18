/*
 * Adapts the shared UI configuration to the skating archive settings contract: a read copies the
 * download path out of the UI settings, and a write sets it back and saves the settings.
 */
using MelbeVex.Ui.Infrastructure.Config;

namespace MelbeVex.Ui.SkatingArchive.Helper
{
    public class SkatingArchiveSettings : ISkatingArchiveSettings
    {
        private readonly IConfigurationWrapper _configurationWrapper;

        public SkatingArchiveSettings(IConfigurationWrapper configurationWrapper)
        {
            _configurationWrapper = configurationWrapper;
        }

        public SkatingArchiveClientOutput ReadSkatingArchiveClientSettings()
        {
            UiSettings uiSettings = _configurationWrapper.GetUiSettings();
            return new SkatingArchiveClientOutput
            {
                SkatingArchiveClientDownloadPath = uiSettings.SkatingArchiveClientDownloadPath
            };
        }

        public void WriteSkatingArchiveClientSettings(SkatingArchiveClientOutput skatingArchiveClientOutput)
        {
            _configurationWrapper.SetSkatingArchiveClientDownloadPath(skatingArchiveClientOutput.SkatingArchiveClientDownloadPath);
            // The path is set first and the whole UI settings are saved after, so the save
            // includes the new value.
            _configurationWrapper.SaveUiSettings();
        }
    }
}
