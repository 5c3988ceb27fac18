/*
 * Creates ODF messages for export and exports all ODF messages at category, competition or segment
 * level. The three export calls share OdfExportXmlResponse as their result type.
 */
using ServiceContracts.Odf.Export;

namespace ServiceContracts.Odf.Interfaces
{
    public interface IOdfExportHub
    {
        CreateOdfMessageResponse CreateOdfMassageForExport(OdfExportMessageRequest exportMessageRequest);

        OdfExportXmlResponse ExportAllCategoryOdfMessages(OdfExportCategoryXmlRequest odfExportCategoryXmlRequest);

        OdfExportXmlResponse ExportAllCompetitionOdfMessages(OdfExportCompetitionXmlRequest odfExportCompetitionXmlRequest);

        OdfExportXmlResponse ExportAllSegmentOdfMessages(OdfExportSegmentXmlRequest odfExportSegmentXmlRequest);
    }
}
