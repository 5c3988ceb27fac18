/*
 * Derives category names, full and short segment names from a segment type and category, and a
 * sort order for a segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Importer
{
	public interface IUnitImportHelper
	{
		string GetCategoryName(Category category);
		string GetSegmentName(Segment.Types segmentType, Category category);
		string GetSegmentShortName(Segment.Types segmentType, Category category);
		int GetSortOrder(Segment segment);
	}
}
