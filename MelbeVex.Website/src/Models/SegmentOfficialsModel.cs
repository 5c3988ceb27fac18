/*
 * Groups a segment's referees, judges and operators for display, with header text, class colour
 * and a nation flag.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System.Collections.Generic;

	#endregion Headers

	public class SegmentOfficialsModel
	{
		#region Properties

		public string ClassColor { get; set; }

		public string HeaderText { get; set; }

		public List<OfficialModel> Judges { get; set; }

		/// <summary>
		/// Both count properties read their list directly and throw NullReferenceException if it
		/// was never assigned.
		/// </summary>
		public int JudgesCount => Judges.Count;

		public List<OfficialModel> Operators { get; set; }

		public int OperatorsCount => Operators.Count;

		public List<OfficialModel> Referees { get; set; }

		public bool ShowNation { get; set; }

		#endregion Properties
	}
}
