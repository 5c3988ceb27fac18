/*
 * Code-behind for a XAML-defined user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Website.Views
{
	public partial class WebsiteCompetitionSettingsView : UserControl
	{
		public WebsiteCompetitionSettingsView()
		{
			InitializeComponent();
		}
	}
}
