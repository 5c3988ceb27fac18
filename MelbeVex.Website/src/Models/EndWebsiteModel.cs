namespace MelbeVex.Website.Models
{
	#region Headers



	#endregion Headers

	/// <summary>
	/// Data for the page footer.
	/// </summary>
	public class EndWebsiteModel
	{
		#region Properties

		public string Copyright { get; set; }

		public string LastUpdate { get; set; }

		#endregion Properties
	}
}
