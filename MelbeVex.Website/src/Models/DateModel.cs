/*
 * Pairs one date string with the segments shown under it; the list starts null.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System.Collections.Generic;

	#endregion Headers

	public class DateModel
	{
		#region Properties

		public List<SegmentModel> Segments { get; set; }

		public string Value { get; set; }

		#endregion Properties
	}
}
