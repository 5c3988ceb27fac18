/*
 * Holds one row of an entry list as preformatted strings: names, club and team, nation code and
 * flag link, number fields, totals, previous rank and points, and per-segment ranks, plus flags
 * for sub-header rows and for showing the final-not-reached text.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System.Collections.Generic;

	#endregion Headers

	public class EntryModel
	{
		#region Properties

		public string ActivateBiosLink { get; set; }

		public string BiosLink { get; set; }

		public string ClassColor { get; set; }

		public string Club { get; set; }

		public string ClubName { get; set; }

		public string ClubName2 { get; set; }

		public string FinalNotReached { get; set; }

		public string FullName { get; set; }

		public string HeaderText { get; set; }

		public bool IsSubHeader { get; set; }

		public string NationFlagLink { get; set; }

		public string No { get; set; }

		public string Noc { get; set; }

		public string PreviousPoints { get; set; }

		public string PreviousRank { get; set; }

		public IList<string> SegmentRanks { get; set; }

		public bool ShowFinalNotReached { get; set; }

		public string StartNumber { get; set; }

		public string TeamName { get; set; }

		public string TotalRank { get; set; }

		public string TotalResult { get; set; }

		#endregion Properties
	}
}
