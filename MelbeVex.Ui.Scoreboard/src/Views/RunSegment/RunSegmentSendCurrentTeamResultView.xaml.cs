/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Scoreboard.Views.RunSegment
{
	public partial class RunSegmentSendCurrentTeamResultView : UserControl
	{
		public RunSegmentSendCurrentTeamResultView()
		{
			InitializeComponent();
		}
	}
}
