/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.RunSegment.Views
{
	public partial class RunSegmentSendIntermediateResultView : UserControl
	{
		public RunSegmentSendIntermediateResultView()
		{
			InitializeComponent();
		}
	}
}
