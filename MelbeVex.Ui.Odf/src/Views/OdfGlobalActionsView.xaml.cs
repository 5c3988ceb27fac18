/*
 * Code-behind for a WPF user control; the constructor does nothing but load its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Odf.Views
{
    public partial class OdfGlobalActionsView : UserControl
    {
        public OdfGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
