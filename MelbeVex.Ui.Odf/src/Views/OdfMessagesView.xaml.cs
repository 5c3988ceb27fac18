/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Odf.Views
{
    public partial class OdfMessagesView : UserControl
    {
        public OdfMessagesView()
        {
            InitializeComponent();
        }
    }
}
