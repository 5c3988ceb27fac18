/*
 * User control that loads its XAML; PrintModule places it in the run segment post-segment output
 * region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class PrintRunSegmentView : UserControl
	{
		public PrintRunSegmentView()
		{
			InitializeComponent();
		}
	}
}
