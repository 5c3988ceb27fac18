using System.Windows.Controls;

namespace MelbeVex.Ui.Csv.Views
{
    public partial class CsvRunSegmentView : UserControl
    {
        public CsvRunSegmentView()
        {
            InitializeComponent();
        }
    }
}
