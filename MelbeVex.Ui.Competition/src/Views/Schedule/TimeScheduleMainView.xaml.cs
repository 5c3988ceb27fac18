using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Schedule
{
    public partial class TimeScheduleMainView : UserControl
    {
        public TimeScheduleMainView()
        {
            InitializeComponent();
        }
    }
}
