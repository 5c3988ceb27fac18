/*
 * Contract for building a complete schema body from one segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public interface ISegmentCreator
{
    bodyType CreateCompleteXml(Segment segment);
}
