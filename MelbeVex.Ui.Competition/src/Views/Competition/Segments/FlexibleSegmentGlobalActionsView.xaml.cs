using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition.Segments
{
    public partial class FlexibleSegmentGlobalActionsView : UserControl
    {
        public FlexibleSegmentGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
