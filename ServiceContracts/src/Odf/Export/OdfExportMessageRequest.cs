/*
 * Request choosing one OdfTableCompetition message type to export for a competition settings
 * Identifier.
 */
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;

namespace ServiceContracts.Odf.Export
{
    public class OdfExportMessageRequest : Request
    {
        public Identifier CompetitionSettingIdentifier { get; set; }
        public OdfTableCompetition MessageType { get; set; }
    }
}
