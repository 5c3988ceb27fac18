using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition
{
    public partial class CompetitionCategoryView : UserControl
    {
        public CompetitionCategoryView()
        {
            InitializeComponent();
        }
    }
}
