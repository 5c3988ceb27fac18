/*
 * Creates message creators from an id: category, competition (optionally with a modification
 * indicator) and segment, plus a PDF creator built from report information. Each creator interface
 * has its own Dispose overload, so an instance goes back through the overload matching its type.
 * Callers then run Compute on the creator.
 */
using MelbeVex.Infrastructure.Event.Reports;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.OdfHandling.CategoryMessages;
using MelbeVex.Odf.OdfHandling.CompetitionMessages;
using MelbeVex.Odf.OdfHandling.PdfMessage;
using MelbeVex.Odf.OdfHandling.SegmentMessages;

namespace MelbeVex.Odf.OdfHandling
{
	public interface IOdfComputerFactory
	{
		IOdfCategoryMessageCreator CreateCategoryMessageCreator(int categoryId);
		IOdfCompetitionMessageCreator CreateCompetitionMessageCreator(int competitionId);
		IOdfCompetitionMessageCreator CreateCompetitionMessageCreator(int competitionId, ModificationIndicatorType modificationIndicator);
		IOdfPdfMessageCreator CreatePdfMessageCreator(ReportInformation reportInformation);
		IOdfSegmentMessageCreator CreateSegmentMessageCreator(int segmentId);
		void Dispose(IOdfSegmentMessageCreator creator);
		void Dispose(IOdfCompetitionMessageCreator creator);
		void Dispose(IOdfCategoryMessageCreator creator);
		void Dispose(IOdfPdfMessageCreator creator);
	}
}
