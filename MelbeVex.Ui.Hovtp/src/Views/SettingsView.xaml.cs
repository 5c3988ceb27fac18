using System.Windows.Controls;

namespace MelbeVex.Ui.Hovtp.Views
{
    public partial class SettingsView : UserControl
    {
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
