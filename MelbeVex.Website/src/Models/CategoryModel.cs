/*
 * Holds one category's display data: name, class colour, entry and result link values, level, type
 * and its segments, a list that stays null until a caller assigns one.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System.Collections.Generic;

	using ServiceContracts.Events.Categories;

	#endregion Headers

	public class CategoryModel
	{
		#region Properties

		public string ClassColor { get; set; }

		public string EntryLinkValue { get; set; }

		public Level Level { get; set; }

		public string Name { get; set; }

		public string ResultLinkValue { get; set; }

		public List<SegmentModel> Segments { get; set; }

		public CategoryTypeDto Type { get; set; }

		#endregion Properties
	}
}
