using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Entry
{
    public partial class EntryPeopleView : UserControl
    {
        public EntryPeopleView()
        {
            InitializeComponent();
        }
    }
}
