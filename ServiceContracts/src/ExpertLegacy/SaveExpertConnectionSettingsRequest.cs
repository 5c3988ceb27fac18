/*
 * Holds a main and a backup client endpoint, each an address and port.
 */
namespace ServiceContracts.ExpertLegacy
{
    public class SaveExpertConnectionSettingsRequest
    {
        public ClientConnectionInformation Main { get; set; }
        public ClientConnectionInformation Backup { get; set; }
    }
}
