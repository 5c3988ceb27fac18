using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawConfigurationView : UserControl
    {
        public DrawConfigurationView()
        {
            InitializeComponent();
        }
    }
}
