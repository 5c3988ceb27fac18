/*
 * Asks for the Odf XML export of one category, named by Identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Odf.Export
{
    public class OdfExportCategoryXmlRequest
    {
        public Identifier CategoryId { get; set; }
    }
}
