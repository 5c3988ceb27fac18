using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition.Segments
{
    public partial class CompetitionSegmentView : UserControl
    {
        public CompetitionSegmentView()
        {
            InitializeComponent();
        }
    }
}
