using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition
{
    public partial class ClearCompetitionButtonView : UserControl
    {
        public ClearCompetitionButtonView()
        {
            InitializeComponent();
        }
    }
}
