/*
 * Carries the options for building one ODF message: the document type to create plus flags and
 * codes read by the message creators.
 */
using System;
using MelbeVex.Odf.Builder;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.OdfHandling
{
    public class OdfMessageParameter
    {
        /// <summary>
        /// DateTime.Now gives local time, taken once per instance when the parameter is
        /// constructed.
        /// </summary>
        public DateTime TimeStamp { get; set; } = DateTime.Now;

        public string DocumentCode { get; set; }

        public bool HovtpOnly { get; set; }

        public bool IsConfigTeam { get; set; }

        public bool IsForExport { get; set; }

        public bool IsParticAll { get; set; }

        public bool IsPostSegment { get; set; }

        public bool IsStartList { get; set; }

        public Schema.documentTypeType MessageType { get; set; }

        public SubCodeType SubCodeType { get; set; }

        public bool WithCutterTimes { get; set; }

        public bool WithOacValues { get; set; }

        public bool WithSessions { get; set; }
    }
}
