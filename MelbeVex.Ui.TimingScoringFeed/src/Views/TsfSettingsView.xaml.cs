/*
 * Code-behind for a XAML-defined user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.TimingScoringFeed.Views
{
	public partial class TsfSettingsView : UserControl
	{
		public TsfSettingsView()
		{
			InitializeComponent();
		}
	}
}
