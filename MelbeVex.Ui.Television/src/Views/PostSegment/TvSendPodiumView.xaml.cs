/*
 * Code-behind for a XAML-defined user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Television.Views.PostSegment
{
	public partial class TvSendPodiumView : UserControl
	{
		public TvSendPodiumView()
		{
			InitializeComponent();
		}
	}
}
