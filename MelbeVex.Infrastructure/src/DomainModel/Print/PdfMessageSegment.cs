/*
 * PdfMessage bound to a Segment; the full constructor passes the pdf string to the base, where it
 * becomes CpContent.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Print
{
	public class PdfMessageSegment : PdfMessage
	{
		public virtual Segment Segment { get; set; }

		public PdfMessageSegment()
		{
		}

		public PdfMessageSegment(string OrisCode, bool publishedState, int version, int correction,
			Segment segment, string pdf) : base(OrisCode, publishedState, version, correction, pdf)
		{
			Segment = segment;
		}
	}
}
