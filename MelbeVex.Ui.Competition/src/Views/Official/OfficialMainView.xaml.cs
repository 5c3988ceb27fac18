using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Official
{
    public partial class OfficialMainView : UserControl
    {
        public OfficialMainView()
        {
            InitializeComponent();
        }
    }
}
