/*
 * Computes a domain segment message from message parameters.
 */
using MelbeVex.Infrastructure.DomainModel.Odf;

namespace MelbeVex.Odf.OdfHandling.SegmentMessages
{
	public interface IOdfSegmentMessageCreator
	{
		OdfMessageSegment Compute(OdfMessageParameter odfMessageParameter);
	}
}
