/*
 * Code-behind for a WPF user control; the constructor does nothing except load its XAML markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.People.Views.SynchronizedTeams
{
    public partial class SynchronizedTeamsView : UserControl
    {
        public SynchronizedTeamsView()
        {
            InitializeComponent();
        }
    }
}
