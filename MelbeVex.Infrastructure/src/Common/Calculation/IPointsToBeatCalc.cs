/*
 * Computes PointsToBeat for a competitor within a segment; JudgeOnlyType beside it has three
 * values: None, OnlyElementScore and OnlyProgramComponentScore.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation;

public interface IPointsToBeatCalc
{
	PointsToBeat CalculatePointsToBeatFor(Segment currentSegment, Competitor currentCompetitor);
}

public enum JudgeOnlyType
{
	None,
	OnlyElementScore,
	OnlyProgramComponentScore
}
