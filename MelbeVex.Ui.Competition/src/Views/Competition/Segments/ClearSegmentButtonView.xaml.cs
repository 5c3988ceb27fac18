using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition.Segments
{
    public partial class ClearSegmentButtonView : UserControl
    {
        public ClearSegmentButtonView()
        {
            InitializeComponent();
        }
    }
}
