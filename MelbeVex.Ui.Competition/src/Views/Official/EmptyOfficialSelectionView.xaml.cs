using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Official
{
    public partial class EmptyOfficialSelectionView : UserControl
    {
        public EmptyOfficialSelectionView()
        {
            InitializeComponent();
        }
    }
}
