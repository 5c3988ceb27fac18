/*
 * Main and backup endpoints for Osis, both virtual so derived types can override them.
 */
using ServiceContracts.ExpertLegacy;

namespace ServiceContracts.Osis
{
    public class SaveOsisConnectionSettingsRequest
    {
        public virtual ClientConnectionInformation Main { get; set; }
        public virtual ClientConnectionInformation Backup { get; set; }
    }
}
