/*
 * Reads and writes the ODF client export path through the configuration wrapper. A small transfer
 * object carries the path between callers and the stored UI settings. Reading copies the path out
 * of the UI settings, and writing sets the path and then saves.
 */
using MelbeVex.Ui.Infrastructure.Config;

namespace MelbeVex.Ui.Odf.Helper
{
    public class OdfClientOutput
    {
        public string OdfClientExportPath { get; set; }
    }

    public interface IOdfExportSettings
    {
        /// <summary>
        /// Read ODF client settings
        /// </summary>
        /// <returns>OdfClientOutput</returns>
        OdfClientOutput ReadOdfClientSettings();

        /// <summary>
        /// Write ODF client settings
        /// </summary>
        /// <param name="odfClientOutput">OdfClientOutput</param>
        void WriteOdfClientSettings(OdfClientOutput odfClientOutput);
    }

    public class OdfExportSettings : IOdfExportSettings
    {
        private readonly IConfigurationWrapper _configurationWrapper;

        public OdfExportSettings(IConfigurationWrapper configurationWrapper)
        {
            _configurationWrapper = configurationWrapper;
        }

        public OdfClientOutput ReadOdfClientSettings()
        {
            var uiSettings = _configurationWrapper.GetUiSettings();

            // Only the export path is copied out; the other UI settings stay with the wrapper.
            return new OdfClientOutput
            {
                OdfClientExportPath = uiSettings.OdfClientExportPath,
            };
        }

        public void WriteOdfClientSettings(OdfClientOutput odfClientOutput)
        {
            _configurationWrapper.SetOdfClientExportPath(odfClientOutput.OdfClientExportPath);

            // Runs after the setter, so the saved UI settings already hold the new path.
            _configurationWrapper.SaveUiSettings();
        }
    }
}
