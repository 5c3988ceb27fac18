/*
 * Code-behind for a XAML-defined user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.TextOutput.Views
{
	public partial class TextFileStartListView : UserControl
	{
		public TextFileStartListView()
		{
			InitializeComponent();
		}
	}
}
