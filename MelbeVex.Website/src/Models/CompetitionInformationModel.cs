/*
 * Gathers a competition's display data: venue, city, nation code, time zone, date strings, a
 * finished flag, individual and team category lists, per-date segment groups, and link and title
 * strings for the team event.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System.Collections.Generic;

	#endregion Headers

	public class CompetitionInformationModel
	{
		#region Properties

		public List<CategoryModel> Categories { get; set; }

		public string City { get; set; }

		public List<DateModel> DateModels { get; set; }

		/// <summary>
		/// Dates are strings, so any formatting is done before they are assigned.
		/// </summary>
		public string EndDate { get; set; }

		public bool IsFinished { get; set; }

		public string LocationName { get; set; }

		public string Noc { get; set; }

		public string PdfLinkValue { get; set; }

		public string StartDate { get; set; }

		public List<CategoryModel> TeamCategories { get; set; }

		public string TeamEntriesPdfLinkValue { get; set; }

		public string TeamEventName { get; set; }

		public string TeamStandingLinkValue { get; set; }

		public string TeamStandingTitle { get; set; }

		public string TimeZone { get; set; }

		#endregion Properties
	}
}
