/*
 * Main and backup Odf endpoints, plus a live message interval stored as a double.
 */
using ServiceContracts.ExpertLegacy;

namespace ServiceContracts.Odf
{
    public class OdfConnectionResponse
    {
        public ClientConnectionInformation Connection { get; set; }
        public ClientConnectionInformation ConnectionBackup { get; set; }
        public double LiveMessageInterval { get; set; }
    }
}
