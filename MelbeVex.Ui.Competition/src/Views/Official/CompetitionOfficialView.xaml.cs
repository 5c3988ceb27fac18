using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Official
{
    public partial class CompetitionOfficialView : UserControl
    {
        public CompetitionOfficialView()
        {
            InitializeComponent();
        }
    }
}
