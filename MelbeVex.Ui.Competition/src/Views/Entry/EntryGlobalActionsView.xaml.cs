using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Entry
{
    public partial class EntryGlobalActionsView : UserControl
    {
        public EntryGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
