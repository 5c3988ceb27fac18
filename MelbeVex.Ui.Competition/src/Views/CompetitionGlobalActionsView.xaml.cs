using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views
{
    public partial class CompetitionGlobalActionsView : UserControl
    {
        public CompetitionGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
