using System.Windows.Controls;

namespace MelbeVex.Ui.Expert.Views
{
    public partial class JudgeOnOffView : UserControl
    {
        public JudgeOnOffView()
        {
            InitializeComponent();
        }
    }
}
