using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawMainView : UserControl
    {
        public DrawMainView()
        {
            InitializeComponent();
        }
    }
}
