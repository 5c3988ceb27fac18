using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition
{
    public partial class CompetitionView : UserControl
    {
        public CompetitionView()
        {
            InitializeComponent();
        }
    }
}
