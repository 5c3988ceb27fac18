/*
 * Holds tie-break data keyed by category type: team points and segment score for each category,
 * plus overall totals and flags that record whether rules apply and whether team points or segment
 * scores settle the tie.
 */
using System.Collections.Generic;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.Infrastructure.Common.Calculation
{
	public class TieBreakCategoryInformation
	{
		public decimal SegmentScore;
		public bool SegmentScoreNeededForTieBreak;
		public int TeamPoints;

		/// <summary>
		/// SegmentScoreNeededForTieBreak always starts false; a caller must set it when the score
		/// matters.
		/// </summary>
		public TieBreakCategoryInformation(int teamPoints, decimal segmentScore)
		{
			SegmentScore = segmentScore;
			SegmentScoreNeededForTieBreak = false;
			TeamPoints = teamPoints;
		}
	}

	public class TieBreakInformation
	{
		public Dictionary<Types, TieBreakCategoryInformation> TieBreakCategories { get; set; }

		public bool TieBreakRulesAreUsed { get; set; }

		public bool TieBreakSegmentScoresNeeded { get; set; }

		public bool SegmentScoresBreakTie { get; set; }

		public decimal TieBreakSegmentsScore { get; set; }

		public int TieBreakTeamPoints { get; set; }

		public bool TeamPointsBreakTie { get; set; }

		public TieBreakInformation()
		{
			// Starts empty so entries can be added per category type without a null check.
			TieBreakCategories = new Dictionary<Types, TieBreakCategoryInformation>();
		}
	}
}
