using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Official
{
    public partial class OfficialGlobalActionsView : UserControl
    {
        public OfficialGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
