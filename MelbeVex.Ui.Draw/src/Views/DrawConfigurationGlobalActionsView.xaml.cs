using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawConfigurationGlobalActionsView : UserControl
    {
        public DrawConfigurationGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
