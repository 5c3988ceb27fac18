/*
 * Holds one official's name, function, nation code, flag link and class colour for display.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	#endregion Headers

	public class OfficialModel
	{
		#region Properties

		public string ClassColor { get; set; }

		public string FullName { get; set; }

		public string FunctionName { get; set; }

		public string NationFlagLink { get; set; }

		public string Noc { get; set; }

		#endregion Properties
	}
}
