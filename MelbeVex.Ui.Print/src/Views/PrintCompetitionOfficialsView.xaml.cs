/*
 * User control that loads its XAML; PrintModule places it in the competition official output
 * region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class PrintCompetitionOfficialsView : UserControl
	{
		public PrintCompetitionOfficialsView()
		{
			InitializeComponent();
		}
	}
}
