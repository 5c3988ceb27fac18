/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Scoreboard.Views.PostSegment
{
	public partial class PostSegmentSendMedalView : UserControl
	{
		public PostSegmentSendMedalView()
		{
			InitializeComponent();
		}
	}
}
