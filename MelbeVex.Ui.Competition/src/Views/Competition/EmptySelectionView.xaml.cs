using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Competition
{
    public partial class EmptySelectionView : UserControl
    {
        public EmptySelectionView()
        {
            InitializeComponent();
        }
    }
}
