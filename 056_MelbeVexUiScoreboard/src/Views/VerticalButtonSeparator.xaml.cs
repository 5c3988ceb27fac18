using System.Windows.Controls;

namespace MelbeVex.Ui.Scoreboard.Views
{
	public partial class VerticalButtonSeparator : UserControl
	{
		public VerticalButtonSeparator()
		{
			InitializeComponent();
		}
	}
}
