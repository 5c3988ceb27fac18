/*
 * Code-behind of a user control defined in XAML; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Welvitor.Views
{
    public partial class TvNamesSettingsView : UserControl
    {
        public TvNamesSettingsView()
        {
            InitializeComponent();
        }
    }
}
