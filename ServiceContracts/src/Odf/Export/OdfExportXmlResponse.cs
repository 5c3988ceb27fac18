/*
 * Returns a competition code plus a list of exported Odf XML messages.
 */
using System.Collections.Generic;

namespace ServiceContracts.Odf.Export
{
    public class OdfExportXmlResponse
    {
        public string CompetitionCode { get; set; }
        public IList<OdfXmlDto> OdfXmls { get; set; }
    }
}
