/*
 * Carries one skater's live segment marks as preformatted strings (score, technical and component
 * parts, deduction, rank, points to beat, season and new best) plus boolean flags named for points
 * to beat, season best, deduction, first skater and nation display.
 */
namespace MelbeVex.Website.Models
{
	#region Headers


	#endregion Headers

	public class LiveResultModel
	{
		#region Properties

		public string FullName { get; set; }

		public bool HasPointsToBeat { get; set; }

		public bool HasSeasonBest { get; set; }

		public bool HasTotalDeduction { get; set; }

		public bool IsFirstSkater { get; set; }

		public string NewBestPerformance { get; set; }

		public string Noc { get; set; }

		public string PointsToBeat { get; set; }

		public string ProgramComponents { get; set; }

		public string Rank { get; set; }

		public string SeasonsBestInSegment { get; set; }

		public string SegmentName { get; set; }

		public string SegmentScore { get; set; }

		public bool ShowNation { get; set; }

		public string TechnicalElements { get; set; }

		public string TotalDeduction { get; set; }

		#endregion Properties
	}
}
