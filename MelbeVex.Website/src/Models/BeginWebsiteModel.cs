/*
 * Holds a page title, description, year string and start-site flag as plain settable properties,
 * with no logic.
 */
namespace MelbeVex.Website.Models
{
	#region Headers



	#endregion Headers

	public class BeginWebsiteModel
	{
		#region Properties

		public string Description { get; set; }

		public bool IsStartSite { get; set; }

		public string Title { get; set; }

		public string Year { get; set; }

		#endregion Properties
	}
}
