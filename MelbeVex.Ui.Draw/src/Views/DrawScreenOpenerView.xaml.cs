using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawScreenOpenerView : UserControl
    {
        public DrawScreenOpenerView()
        {
            InitializeComponent();
        }
    }
}
