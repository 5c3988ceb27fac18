/*
 * Response that reuses the save request's Main and Backup endpoints unchanged.
 */
namespace ServiceContracts.ExpertLegacy
{
    public class ExpertConnectionSettingsResponse : SaveExpertConnectionSettingsRequest
    {
    }
}
