using System.Windows.Controls;

namespace MelbeVex.Ui.Hovtp.Views
{
    public partial class GlobalActionsView : UserControl
    {
        public GlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
