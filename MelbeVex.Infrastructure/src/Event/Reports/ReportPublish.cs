/*
 * Prism event whose payload bundles rendered PDF bytes with the report's identifying metadata:
 * competition setting id, document code and subtype, correction and version numbers, report name
 * and an optional result status.
 */
using MelbeVex.Infrastructure.Common;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Reports
{
    public class ReportPublish : PubSubEvent<ReportInformation>
    {
    }

    public class ReportInformation
    {
        public int CompetitionSettingsId { get; set; }
        public int Correction { get; set; }
        public string DocumentCode { get; set; }
        public string DocumentSubType { get; set; }
        public byte[] PdfData { get; set; }
        public string ReportName { get; set; }
        public ResultStatusType? ResultStatus { get; set; }
        public int Version { get; set; }
    }
}
