/*
 * User control that loads its XAML; PrintModule places it in the competition entry output region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class PrintCompetitionEntryView : UserControl
	{
		public PrintCompetitionEntryView()
		{
			InitializeComponent();
		}
	}
}
