/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Scoreboard.Views.PostSegment
{
	public partial class PostSegmentSendTeamResultView : UserControl
	{
		public PostSegmentSendTeamResultView()
		{
			InitializeComponent();
		}
	}
}
