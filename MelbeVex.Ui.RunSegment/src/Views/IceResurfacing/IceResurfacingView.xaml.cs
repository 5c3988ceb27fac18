/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.RunSegment.Views.IceResurfacing
{
	public partial class IceResurfacingView : UserControl
	{
		public IceResurfacingView()
		{
			InitializeComponent();
		}
	}
}
