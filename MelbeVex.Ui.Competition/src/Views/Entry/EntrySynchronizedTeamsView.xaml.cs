using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Entry
{
    public partial class EntrySynchronizedTeamsView : UserControl
    {
        public EntrySynchronizedTeamsView()
        {
            InitializeComponent();
        }
    }
}
