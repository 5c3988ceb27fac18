using System.Windows.Controls;

namespace MelbeVex.Ui.Television.Views
{
	public partial class VerticalButtonSeparator : UserControl
	{
		public VerticalButtonSeparator()
		{
			InitializeComponent();
		}
	}
}
