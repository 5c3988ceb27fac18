/*
 * Asks for the Odf XML export of one segment, named by Identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Odf.Export
{
    public class OdfExportSegmentXmlRequest
    {
        public Identifier SegmentId { get; set; }
    }
}
