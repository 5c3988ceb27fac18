/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Scoreboard.Views.PreSegment
{
	public partial class SendOfficialView : UserControl
	{
		public SendOfficialView()
		{
			InitializeComponent();
		}
	}
}
