/*
 * Request shape carrying a single branding path string for the branding settings call.
 */
namespace ServiceContracts.Events
{
    public class BrandingSettingsRequest
    {
        public string BrandingPath { get; set; }
    }
}
