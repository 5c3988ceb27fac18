using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.StartList
{
    public partial class StartListGlobalActionsView : UserControl
    {
        public StartListGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
