/*
 * PdfMessage bound to a Category; the full constructor passes the pdf string to the base, where it
 * becomes CpContent.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Print
{
	public class PdfMessageCategory : PdfMessage
	{
		public virtual Category Category { get; set; }

		public PdfMessageCategory()
		{
		}

		public PdfMessageCategory(string orisCode, bool publishedState, int version, int correction, Category category,
			string pdf) : base(orisCode, publishedState, version, correction, pdf)
		{
			Category = category;
		}
	}
}
