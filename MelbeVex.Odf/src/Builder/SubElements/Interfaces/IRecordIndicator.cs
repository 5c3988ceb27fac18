/*
 * Builds schema record indicators for a best performance, scoped to either a category or a
 * segment.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IRecordIndicator
	{
		recordIndicatorType[] GetRecordIndicatorTypes(BestPerformance bestPerformance, Category category);

		recordIndicatorType[] GetRecordIndicatorTypes(BestPerformance bestPerformance, Segment segment);
	}
}
