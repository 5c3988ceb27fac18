using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Entry
{
    public partial class EntryCoupleView : UserControl
    {
        public EntryCoupleView()
        {
            InitializeComponent();
        }
    }
}
