/*
 * Holds one row of segment results as preformatted strings: rank, names, club and team, nation
 * code, start number, element, component and total scores, deduction, team points, qualification
 * marker and bios links, with per-component scores in SkatingComponents.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System.Collections.Generic;

	#endregion Headers

	public class ResultModel
	{
		#region Properties

		public string ActivateBiosLink { get; set; }

		public string BiosLink { get; set; }

		public string ClassColor { get; set; }

		public string Club { get; set; }

		public string ClubName { get; set; }

		public string ClubName2 { get; set; }

		public string Deduction { get; set; }

		public string FullName { get; set; }

		public string Noc { get; set; }

		public string ProgramComponentScore { get; set; }

		public string QualificationMarker { get; set; }

		public string Rank { get; set; }

		public IList<string> SkatingComponents { get; set; }

		public string StartNumber { get; set; }

		public string TeamName { get; set; }

		public string TeamPoints { get; set; }

		public string TechnicalElementScore { get; set; }

		public string TotalSegmentScore { get; set; }

		#endregion Properties
	}
}
