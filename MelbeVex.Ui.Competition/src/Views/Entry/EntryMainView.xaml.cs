using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Entry
{
    public partial class EntryMainView : UserControl
    {
        public EntryMainView()
        {
            InitializeComponent();
        }
    }
}
