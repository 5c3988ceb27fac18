/*
 * Code-behind for the skating archive settings view; it only loads the XAML component.
 */
using System.Windows.Controls;
using Prism.Regions;

namespace MelbeVex.Ui.SkatingArchive.Views
{
    [ViewSortHint("10")]
    public partial class SkatingArchiveSettingsView : UserControl
    {
        public SkatingArchiveSettingsView()
        {
            InitializeComponent();
        }
    }
}
