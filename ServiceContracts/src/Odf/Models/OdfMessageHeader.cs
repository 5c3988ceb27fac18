/*
 * Message summary extending Identifier with an Odf type, a version, an already-sent flag and an
 * optional creation stamp.
 */
using ServiceContracts.Settings;
using System;

namespace ServiceContracts.Odf.Models
{
    public class OdfMessageHeader : Identifier
    {
        public bool AlreadySend { get; set; }
        public string OdfType { get; set; }
        public int Version { get; set; }
        public DateTime? CreationStamp { get; set; }
    }
}
