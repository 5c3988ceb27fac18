using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.StartList
{
    public partial class StartListView : UserControl
    {
        public StartListView()
        {
            InitializeComponent();
        }
    }
}
