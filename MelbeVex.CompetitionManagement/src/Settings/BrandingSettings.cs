/*
 * Reads and writes a single application setting, the branding path, through the injected
 * configuration helper. Saving changes the setting, calls Save on the helper and returns the
 * requested path.
 */
using MelbeVex.Infrastructure.Common;
using ServiceContracts.Events;

namespace MelbeVex.CompetitionManagement.Settings
{
    public class BrandingSettings : IBrandingSettings
    {
        private const string BrandingPath = "BrandingPath";

        public IConfigurationHelper ConfigurationHelper { get; set; }

        public BrandingSettingsResponse GetBrandingSettings()
        {
            var response = new BrandingSettingsResponse();
            response.BrandingPath = ConfigurationHelper.GetAppSettings(BrandingPath);

            return response;
        }

        public BrandingSettingsResponse SaveBrandingSettings(BrandingSettingsRequest request)
        {
            var response = new BrandingSettingsResponse();
            // The response echoes the requested value rather than rereading it from configuration
            // after the save.
            response.BrandingPath = request.BrandingPath;

            StoreSettings(request);
            return response;
        }

        private void StoreSettings(BrandingSettingsRequest request)
        {
            ConfigurationHelper.ChangeAppSettings(BrandingPath, request.BrandingPath);
            ConfigurationHelper.Save();
        }

    }
}
