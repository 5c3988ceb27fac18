using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition
{
    public partial class FlexibleCompetitionDataView : UserControl
    {
        public FlexibleCompetitionDataView()
        {
            InitializeComponent();
        }
    }
}
