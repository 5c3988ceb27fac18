/*
 * User control that loads its XAML; PrintModule places it in the general settings region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Print.Views
{
	public partial class PrintSettingsView : UserControl
	{
		public PrintSettingsView()
		{
			InitializeComponent();
		}
	}
}
