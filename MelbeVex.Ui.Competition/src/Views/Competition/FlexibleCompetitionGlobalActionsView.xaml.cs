using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition
{
    public partial class FlexibleCompetitionGlobalActionsView : UserControl
    {
        public FlexibleCompetitionGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
