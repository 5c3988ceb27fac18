/*
 * Code-behind for a XAML-defined user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Television.Views.RunSegment
{
	public partial class TvRunSegmentSendCurrentResultView : UserControl
	{
		public TvRunSegmentSendCurrentResultView()
		{
			InitializeComponent();
		}
	}
}
