/*
 * Message tied to a Segment; the constructor forwards flag, type and version to OdfMessage and
 * keeps the segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Odf;

public class OdfMessageSegment : OdfMessage
{
    public OdfMessageSegment()
    {
    }

    public OdfMessageSegment(bool messageIsPublished, string odfMessageType, int version, Segment segment)
        : base(messageIsPublished, odfMessageType, version)
    {
        Segment = segment;
    }

    #region SegmentActivation
    public virtual Segment Segment { get; set; }
    #endregion
}
