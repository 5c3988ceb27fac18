/*
 * Contract for reading and saving branding settings, both returning a BrandingSettingsResponse.
 */
using ServiceContracts.Events;

namespace MelbeVex.CompetitionManagement.Settings;

public interface IBrandingSettings
{
    #region Methods

    BrandingSettingsResponse GetBrandingSettings();

    BrandingSettingsResponse SaveBrandingSettings(BrandingSettingsRequest request);

    #endregion
}
