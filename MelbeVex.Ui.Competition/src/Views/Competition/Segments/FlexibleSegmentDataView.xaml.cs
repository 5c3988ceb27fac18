using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition.Segments
{
    public partial class FlexibleSegmentDataView : UserControl
    {
        public FlexibleSegmentDataView()
        {
            InitializeComponent();
        }
    }
}
