/*
 * Ranks a segment into SegmentRank entries through four overloads that add a JudgeOnly setting, a
 * string reason, or both.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;

public interface ISegmentRankingCalc
{
	IEnumerable<SegmentRank> CalculateRank(Segment segment);
	IEnumerable<SegmentRank> CalculateRank(Segment segment, string reason);
	IEnumerable<SegmentRank> CalculateRank(Segment segment, JudgeOnly judgeOnly);
	IEnumerable<SegmentRank> CalculateRank(Segment segment, JudgeOnly judgeOnly, string reason);
}
