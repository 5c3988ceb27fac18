/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class OutputsView : UserControl
	{
		public OutputsView()
		{
			InitializeComponent();
		}
	}
}
