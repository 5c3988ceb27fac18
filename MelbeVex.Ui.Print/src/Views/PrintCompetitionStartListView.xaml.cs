/*
 * User control that loads its XAML; PrintModule places it in the competition start list output
 * region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class PrintCompetitionStartListView : UserControl
	{
		public PrintCompetitionStartListView()
		{
			InitializeComponent();
		}
	}
}
