/*
 * Main and backup Welvitor endpoints, each an address and a port string.
 */
using ServiceContracts.ExpertLegacy;

namespace ServiceContracts.Welvitor
{
    public class WelvitorConnectionResponse
    {
        public ClientConnectionInformation Connection { get; set; }
        public ClientConnectionInformation ConnectionBackup { get; set; }
    }
}
