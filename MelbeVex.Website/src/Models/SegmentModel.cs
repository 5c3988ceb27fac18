/*
 * Holds one segment's display data plus its category's name, level, type, sort order and code
 * index, and link values for results, judges and a PDF.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System;

	using ServiceContracts.Events.Categories;

	#endregion Headers

	public class SegmentModel
	{
		#region Properties

		public int CategoryCodeIndex { get; set; }

		public Level CategoryLevel { get; set; }

		public string CategoryName { get; set; }

		public int CategorySortOrder { get; set; }

		public CategoryTypeDto CategoryType { get; set; }

		public string ClassColor { get; set; }

		public bool IsFinished { get; set; }

		public string JudgeLinkValue { get; set; }

		public string Name { get; set; }

		public string PdfLinkValue { get; set; }

		public string ResultLinkValue { get; set; }

		/// <summary>
		/// StartTime may be null, and nothing here keeps it in step with the separate Time string.
		/// </summary>
		public DateTime? StartTime { get; set; }

		public string Time { get; set; }

		#endregion Properties
	}
}
