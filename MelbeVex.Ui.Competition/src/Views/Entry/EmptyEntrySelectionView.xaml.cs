using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Entry
{
    public partial class EmptyEntrySelectionView : UserControl
    {
        public EmptyEntrySelectionView()
        {
            InitializeComponent();
        }
    }
}
