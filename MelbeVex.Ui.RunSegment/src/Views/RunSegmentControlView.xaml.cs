/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.RunSegment.Views
{
	public partial class RunSegmentControlView : UserControl
	{
		public RunSegmentControlView()
		{
			InitializeComponent();
		}
	}
}
