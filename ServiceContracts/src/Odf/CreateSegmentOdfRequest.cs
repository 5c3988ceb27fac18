using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;

namespace ServiceContracts.Odf
{
    /// <summary>
    /// Requests creation of a segment level ODF message for one segment.
    /// </summary>
    public class CreateSegmentOdfRequest
    {
        /// <summary>
        /// Last segment of a category not only week end.
        /// </summary>
        public bool AutomaticExport { get; set; }

        /// <summary>
        /// HOVTP only no creation of outbound odf message
        /// </summary>
        public bool HovtpOnly { get; set; }

        /// <summary>
        /// Indicates in post service env scenario if Services will request last Results
        /// </summary>
        public bool IsPostSegment { get; set; }

        /// <summary>
        /// shall a start list be created
        /// </summary>
        public bool IsStartList { get; set; }

        /// <summary>
        /// is the segment of  a team competition, in that case additional team information will be sent.
        /// </summary>
        public bool IsTeamCompetition { get; set; }

        /// <summary>
        /// The type of odf creation Segment Message (oss, orp, orr, orm)
        /// </summary>
        public OdfTableSegment MessageType { get; set; }

        /// <summary>
        /// Identifier of the segment
        /// </summary>
        public Identifier SegmentIdentifier { get; set; }

        /// <summary>
        /// Flag that skips the send check; its effect lives outside these contracts.
        /// </summary>
        public bool SkipSendCheck { get; set; }
    }
}
