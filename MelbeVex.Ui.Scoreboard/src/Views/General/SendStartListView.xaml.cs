/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Scoreboard.Views.General
{
	public partial class SendStartListView : UserControl
	{
		public SendStartListView()
		{
			InitializeComponent();
		}
	}
}
