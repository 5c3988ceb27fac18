/*
 * Parses a result system code string into a nullable category level, category type and segment
 * type, and also yields an int category code index and a level code string.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;
public interface IResultSystemCodeConverter
{
	Category.Levels? ConvertToCategoryLevel(string resultSystemCode);
	Category.Types? ConvertToCategoryType(string resultSystemCode);
	Segment.Types? ConvertToSegmentType(string resultSystemCode);
	int GetCategoryCodeIndex(string resultSystemCode);
	string GetLevelRscCode(string resultSystemCode);
}
