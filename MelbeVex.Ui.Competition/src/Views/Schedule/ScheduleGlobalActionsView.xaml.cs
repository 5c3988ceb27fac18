using System.Windows.Controls;

namespace MelbeVex.Ui.Competition.Views.Schedule
{
    public partial class ScheduleGlobalActionsView : UserControl
    {
        public ScheduleGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
