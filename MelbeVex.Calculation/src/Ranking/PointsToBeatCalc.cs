/*
 * For a competitor who still has to perform, works out how many points they need to pass the
 * holders of ranks 1, 2 and 3 and, in individual events, the last qualifying place. Individual
 * events compare ScoreToBeat values from a category ranking, and team events compare TotalScore
 * values from a segment ranking. Each calculator is created from its injected factory, its ranking
 * is copied into a list, and the calculator is handed back to the factory before any comparison. A
 * target yields zero when the competitor is not found, NeedsToRun is false, the target is missing
 * or unscored, or the target is the competitor or scores below them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Calculation.Ranking
{
	public class PointsToBeatCalc : IPointsToBeatCalc
	{
		/// <summary>
		/// Both factories must be assigned before CalculatePointsToBeatFor is called; neither is
		/// checked for null.
		/// </summary>
		public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
		public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

		/// <summary>
		/// Segment.ParentCategory.ParentEvent must be reachable, because the team flag picks which
		/// ranking is used.
		/// </summary>
		public PointsToBeat CalculatePointsToBeatFor(Segment currentSegment, Competitor currentCompetitor)
		{
			if (currentSegment.ParentCategory.ParentEvent.IsTeamCompetition == false)
				return PointsToBeatForIndividualEvent(currentSegment, currentCompetitor);
			return PointsToBeatForTeamEvent(currentSegment, currentCompetitor);
		}

		/// <summary>
		/// Returns the margin over the category entry at rankNumber. For example, a target at
		/// 150.00 and the competitor at 140.50 give 150.00 - 140.50 + 0.01 = 9.51. A target with a
		/// lower ScoreToBeat yields zero, while an equal one still yields 0.01.
		/// </summary>
		private static decimal CategoryRank(Segment currentSegment, Competitor currentCompetitor, IList<CategoryRank> ranking, int rankNumber)
		{
			var currentEntry = GetCategoryRankOfCurrentCompetitor(currentCompetitor, ranking);
			var currentSegmentEntry = currentEntry?.GetSegmentRank(currentSegment);
			var currentScoreToBeat = currentEntry?.ScoreToBeat ?? decimal.Zero;

			if (currentSegmentEntry == null || !currentSegmentEntry.CompetitorResult.NeedsToRun())
				return decimal.Zero;

			// Only a target whose result in this segment has ScoringDone counts, so an unscored
			// entry at that rank sets no bar.
			var comparedAthlete = GetCategoryRankOfComparedCompetitor(currentSegment, ranking, rankNumber);
			if (comparedAthlete == null || comparedAthlete.ScoreToBeat < currentScoreToBeat || Equals(comparedAthlete.Competitor, currentCompetitor))
				return decimal.Zero;

			return GetPointsToBeFirst(comparedAthlete.ScoreToBeat, currentScoreToBeat);
		}

		private static CategoryRank GetCategoryRankOfComparedCompetitor(Segment currentSegment, IEnumerable<CategoryRank> ranking, int rankNumber)
		{
			return ranking.FirstOrDefault(rank => rank.Rank == rankNumber
				&& (rank.GetSegmentRank(currentSegment)?.CompetitorResult?.ExecutedProgram?.ScoringDone ?? false));
		}

		private static CategoryRank GetCategoryRankOfComparedLastQualificationRank(Segment currentSegment, IEnumerable<CategoryRank> ranking)
		{
			// The last qualifying place is the entry whose SortOrder equals NumberQualified, among
			// entries that reached the segment and have a positive Rank.
			return ranking.FirstOrDefault(categoryRank => categoryRank.SegmentReached 
				&& categoryRank.Rank > 0 && categoryRank.SortOrder == currentSegment.NumberQualified);
		}

		private static CategoryRank GetCategoryRankOfCurrentCompetitor(Competitor currentCompetitor, IEnumerable<CategoryRank> ranking)
		{
			return ranking.FirstOrDefault(rank => rank.Competitor != null && rank.Competitor.Equals(currentCompetitor));
		}

		private static decimal GetPointsToBeFirst(decimal pointsToCompare, decimal pointsCurrent)
		{
			// The extra 0.01 turns the gap into a strict lead, so a tie needs 0.01 points rather
			// than zero.
			return pointsToCompare - pointsCurrent + 0.01m;
		}

		private static SegmentRank GetSegmentRankOfComparedCompetitor(IEnumerable<SegmentRank> ranking, int rankNumber)
		{
			return ranking.FirstOrDefault(rank => rank.Rank == rankNumber 
				&& (rank.CompetitorResult?.ExecutedProgram?.ScoringDone ?? false));
		}

		private static SegmentRank GetSegmentRankOfCurrentCompetitor(Segment currentSegment, Competitor currentCompetitor, IEnumerable<SegmentRank> ranking)
		{
			// Both sides are resolved through GetParticipatingCompetitor for this segment, using
			// the rank's own result competitor. A rank with a null Competitor never matches.
			return ranking.FirstOrDefault(rank => rank.Competitor?.GetParticipatingCompetitor(currentSegment, rank.CompetitorResult.Competitor)
				?.Equals(currentCompetitor?.GetParticipatingCompetitor(currentSegment, rank.CompetitorResult.Competitor)) ?? false);
		}

		private static Tuple<int, decimal> LastQualification(Segment currentSegment, Competitor currentCompetitor, IReadOnlyCollection<CategoryRank> ranking)
		{
			// The pair is (rank, points), and (0, 0) means there is no qualification target. That
			// is also the result when the segment qualifies nobody.
			var result = new Tuple<int, decimal>(0, decimal.Zero);

			if (currentSegment.NumberQualified <= 0)
				return result;

			var currentEntry = GetCategoryRankOfCurrentCompetitor(currentCompetitor, ranking);
			var currentSegmentEntry = currentEntry?.GetSegmentRank(currentSegment);
			var currentScoreToBeat = currentEntry?.ScoreToBeat ?? decimal.Zero;

			if (currentSegmentEntry == null || !currentSegmentEntry.CompetitorResult.NeedsToRun())
				return result;

			var comparedAthlete = GetCategoryRankOfComparedLastQualificationRank(currentSegment, ranking);
			if (comparedAthlete == null || comparedAthlete.ScoreToBeat < currentScoreToBeat || Equals(comparedAthlete.Competitor, currentCompetitor))
				return result;

			var points = GetPointsToBeFirst(comparedAthlete.ScoreToBeat, currentScoreToBeat);
			// Reports the target's Rank, which can differ from the SortOrder used to find it.
			return new Tuple<int, decimal>(comparedAthlete.Rank, points);
		}

		private PointsToBeat PointsToBeatForIndividualEvent(Segment currentSegment, Competitor currentCompetitor)
		{
			var categoryRankCalc = CategoryRankCalcFactory.Create(currentSegment);
			// ToList enumerates the whole ranking before the calculator is handed back to its
			// factory.
			var ranking = categoryRankCalc.CalculateRanking("Point to beat").ToList();
			CategoryRankCalcFactory.Dispose(categoryRankCalc);
			(int lastQualificationRank, decimal lastQualificationPoints) = LastQualification(currentSegment, currentCompetitor, ranking);

			return new PointsToBeat
			{
				First = CategoryRank(currentSegment, currentCompetitor, ranking, 1),
				Second = CategoryRank(currentSegment, currentCompetitor, ranking, 2),
				Third = CategoryRank(currentSegment, currentCompetitor, ranking, 3),
				LastQualificationRank = lastQualificationRank,
				LastQualificationPoints = lastQualificationPoints
			};
		}

		private PointsToBeat PointsToBeatForTeamEvent(Segment currentSegment, Competitor currentCompetitor)
		{
			var segmentRankingCalc = SegmentRankingCalcFactory.Create();
			var ranking = segmentRankingCalc.CalculateRank(currentSegment).ToList();
			SegmentRankingCalcFactory.Dispose(segmentRankingCalc);

			// Team events have no qualification target, so both qualification fields stay at zero.
			return new PointsToBeat
			{
				First = SegmentRank(currentSegment, currentCompetitor, ranking, 1),
				Second = SegmentRank(currentSegment, currentCompetitor, ranking, 2),
				Third = SegmentRank(currentSegment, currentCompetitor, ranking, 3),
				LastQualificationRank = 0,
				LastQualificationPoints = decimal.Zero
			};
		}

		/// <summary>
		/// Mirrors CategoryRank but uses the segment's TotalScore, and tests NeedsToRun on the
		/// competitor's own segment entry.
		/// </summary>
		private static decimal SegmentRank(Segment currentSegment, Competitor currentCompetitor, IReadOnlyCollection<SegmentRank> ranking, int rankNumber)
		{
			var currentEntry = GetSegmentRankOfCurrentCompetitor(currentSegment, currentCompetitor, ranking);
			var currentTotalScore = currentEntry?.TotalScore ?? decimal.Zero;

			if (currentEntry == null || !currentEntry.CompetitorResult.NeedsToRun())
				return decimal.Zero;

			var comparedAthlete = GetSegmentRankOfComparedCompetitor(ranking, rankNumber);
			if (comparedAthlete == null || comparedAthlete.TotalScore < currentTotalScore || Equals(comparedAthlete.Competitor, currentCompetitor))
				return decimal.Zero;

			return GetPointsToBeFirst(comparedAthlete.TotalScore, currentTotalScore);
		}
	}
}
