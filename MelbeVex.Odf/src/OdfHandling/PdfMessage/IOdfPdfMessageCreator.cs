/*
 * Computes a PDF message from report information supplied at creation.
 */
namespace MelbeVex.Odf.OdfHandling.PdfMessage
{
	public interface IOdfPdfMessageCreator
	{
		void Compute();
	}
}
