using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Official
{
    public partial class SegmentOfficialView : UserControl
    {
        public SegmentOfficialView()
        {
            InitializeComponent();
        }
    }
}
