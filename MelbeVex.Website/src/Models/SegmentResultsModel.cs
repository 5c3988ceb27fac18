/*
 * Holds a segment's result rows with header text, class colour, club and nation flags, a
 * not-finished flag and the skating component short names.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System.Collections.Generic;


	#endregion Headers

	public class SegmentResultsModel
	{
		#region Properties

		public string ClassColor { get; set; }

		public string HeaderText { get; set; }

		public bool IsSegmentNotFinished { get; set; }

		public List<ResultModel> Results { get; set; }

		public bool ShowClub { get; set; }

		public bool ShowNation { get; set; }

		public IList<string> SkatingComponentShortNames { get; set; }

		#endregion Properties
	}
}
