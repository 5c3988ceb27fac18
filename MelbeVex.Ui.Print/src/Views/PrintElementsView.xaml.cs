/*
 * User control that loads its XAML; PrintModule places it in the elements output properties
 * region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class PrintElementsView : UserControl
	{
		public PrintElementsView()
		{
			InitializeComponent();
		}
	}
}
