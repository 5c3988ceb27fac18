using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Entry
{
    public partial class EntryTeamCategoryView : UserControl
    {
        public EntryTeamCategoryView()
        {
            InitializeComponent();
        }
    }
}
