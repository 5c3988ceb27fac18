using System.Windows.Controls;

namespace MelbeVex.Ui.Expert.Views
{
    public partial class ExpertLabel : UserControl
    {
        public ExpertLabel()
        {
            InitializeComponent();
        }
    }
}
