/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.RunSegment.Views.WarmupGroup
{
	public partial class WarmupGroupCompactView : UserControl
	{
		public WarmupGroupCompactView()
		{
			InitializeComponent();
		}
	}
}
