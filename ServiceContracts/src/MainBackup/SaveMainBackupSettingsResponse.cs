/*
 * Carries one ClientConnectionInformation endpoint, an address and a port.
 */
using ServiceContracts.ExpertLegacy;

namespace ServiceContracts.MainBackup
{
    public class SaveMainBackupSettingsResponse
    {
        public ClientConnectionInformation ConnectionInformation { get; set; }
    }
}
