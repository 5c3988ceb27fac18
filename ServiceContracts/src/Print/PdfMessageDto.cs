/*
 * PDF report record extending Identifier: message, comment and content text, a report code,
 * version and correction numbers, revised, test and published flags, a resize mode and a creation
 * time.
 */
using ServiceContracts.Settings;
using System;

namespace ServiceContracts.Print
{
    public class PdfMessageDto : Identifier
    {
        public string Comment { get; set; }
        public int Correction { get; set; }
        public string CpContent { get; set; }
        public DateTime CreationTime { get; set; }
        public bool IsRevised { get; set; }
        public bool IsTest { get; set; }
        public string Message { get; set; }
        public string OrisCode { get; set; }
        public bool PublishedState { get; set; }
        public ReportResizeBy ResizeBy { get; set; }
        public int Version { get; set; }
    }
}
