/*
 * Code-behind for a WPF user control; the constructor does nothing except load its XAML markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Settings.Views.Connections
{
    public partial class ConnectionsStateCompactView : UserControl
    {
        public ConnectionsStateCompactView()
        {
            InitializeComponent();
        }
    }
}
