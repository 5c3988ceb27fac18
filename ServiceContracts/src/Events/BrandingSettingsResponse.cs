/*
 * Response that adds no members and reuses the request's BrandingPath property unchanged.
 */
namespace ServiceContracts.Events
{
    public class BrandingSettingsResponse : BrandingSettingsRequest
    {
    }
}
