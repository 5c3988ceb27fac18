using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition
{
    public partial class CompetitionMainView : UserControl
    {
        public CompetitionMainView()
        {
            InitializeComponent();
        }
    }
}
