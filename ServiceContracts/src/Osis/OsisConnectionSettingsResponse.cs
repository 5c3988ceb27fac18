/*
 * Response reusing the ExpertLegacy save request's Main and Backup endpoints.
 */
using ServiceContracts.ExpertLegacy;

namespace ServiceContracts.Osis
{
    public class OsisConnectionSettingsResponse : SaveExpertConnectionSettingsRequest
    {
    }
}
