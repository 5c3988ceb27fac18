using System.Windows.Controls;

namespace MelbeVex.Ui.Infrastructure.Controls
{
	public partial class VerticalButtonSeparator : UserControl
	{
		public VerticalButtonSeparator()
		{
			InitializeComponent();
		}
	}
}
