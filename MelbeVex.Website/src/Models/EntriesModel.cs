/*
 * Bundles the rows of one entry list with its header text, class colour, legend items, short names
 * and two flags named for showing club and nation.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System.Collections.Generic;

	#endregion Headers

	public class EntriesModel
	{
		#region Properties

		public string ClassColor { get; set; }

		public List<EntryModel> Entries { get; set; }

		public string HeaderText { get; set; }

		public List<LegendEntryModel> LegendEntries { get; set; }

		public List<string> ShortNames { get; set; }

		public bool ShowClub { get; set; }

		public bool ShowNation { get; set; }

		#endregion Properties
	}
}
