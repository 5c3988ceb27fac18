/*
 * Code-behind for a WPF user control with no logic of its own; the constructor only loads its
 * XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.People.Views.SynchronizedTeams
{
    public partial class SynchronizedTeamsGlobalActionsView : UserControl
    {
        public SynchronizedTeamsGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
