/*
 * User control that loads its XAML; PrintModule places it in the competition schedule output
 * region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class PrintScheduleView : UserControl
	{
		public PrintScheduleView()
		{
			InitializeComponent();
		}
	}
}
