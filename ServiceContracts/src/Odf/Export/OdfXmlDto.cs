/*
 * One exported message: its content, type name, int version and an optional creation time.
 */
using System;

namespace ServiceContracts.Odf.Export
{
    public class OdfXmlDto
    {
        public DateTime? CreationStamp { get; set; }
        public string MessageContent { get; set; }
        public string OdfMessageType { get; set; }
        public int Version { get; set; }
    }
}
