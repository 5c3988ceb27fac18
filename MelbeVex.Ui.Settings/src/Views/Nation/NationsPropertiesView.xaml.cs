/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Settings.Views.Nation
{
    public partial class NationsPropertiesView : UserControl
    {
        public NationsPropertiesView()
        {
            InitializeComponent();
        }
    }
}
