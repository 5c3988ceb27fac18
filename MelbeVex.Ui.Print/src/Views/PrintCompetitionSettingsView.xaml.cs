/*
 * User control that loads its XAML; PrintModule places it in the competition details region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class PrintCompetitionSettingsView : UserControl
	{
		public PrintCompetitionSettingsView()
		{
			InitializeComponent();
		}
	}
}
