/*
 * Code-behind for a XAML-defined user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.SkatingArchive.Views
{
	public partial class SkatingArchiveDownloadView : UserControl
	{
		public SkatingArchiveDownloadView()
		{
			InitializeComponent();
		}
	}
}
