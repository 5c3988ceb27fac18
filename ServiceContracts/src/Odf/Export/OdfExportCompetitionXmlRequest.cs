/*
 * Asks for the Odf XML export of one competition, named by Identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Odf.Export
{
    public class OdfExportCompetitionXmlRequest
    {
        public Identifier CompetitionId { get; set; }
    }
}
