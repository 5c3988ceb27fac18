/*
 * Creates category, competition and segment creators from message parameters. Competition creators
 * also come in variants that take a modification indicator or a sub-code kind. Each creator type
 * has a matching Dispose overload.
 */
using MelbeVex.Odf.Builder;
using MelbeVex.Odf.Builder.Helper;

namespace MelbeVex.Odf.OdfHandling
{
	public interface IOdfMessageCreatorFactory
	{
		ICategoryCreator CreateCategoryMessageCreator(OdfMessageParameter odfMessageParameter);
		ICompetitionCreator CreateCompetitionMessageCreator(OdfMessageParameter odfMessageParameter);
		ICompetitionCreator CreateCompetitionMessageCreator(OdfMessageParameter odfMessageParameter, ModificationIndicatorType modificationIndicator);
		ICompetitionCreator CreateCompetitionMessageCreator(OdfMessageParameter odfMessageParameter, SubCodeType subCodeType);
		ISegmentCreator CreateSegmentMessageCreator(OdfMessageParameter odfMessageParameter);
		void Dispose(ISegmentCreator creator);
		void Dispose(ICompetitionCreator creator);
		void Dispose(ICategoryCreator creator);
	}
}
