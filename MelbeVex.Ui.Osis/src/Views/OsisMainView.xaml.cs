/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Osis.Views
{
    public partial class OsisMainView : UserControl
    {
        public OsisMainView()
        {
            InitializeComponent();
        }
    }
}
