/*
 * Code-behind for the nations view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Settings.Views.Nation
{
    public partial class NationsView : UserControl
    {
        public NationsView()
        {
            InitializeComponent();
        }
    }
}
