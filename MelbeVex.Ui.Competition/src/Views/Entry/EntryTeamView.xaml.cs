using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Entry
{
    public partial class EntryTeamView : UserControl
    {
        public EntryTeamView()
        {
            InitializeComponent();
        }
    }
}
