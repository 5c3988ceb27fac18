using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawScreenOfficialsView : UserControl
    {
        public DrawScreenOfficialsView()
        {
            InitializeComponent();
        }
    }
}
