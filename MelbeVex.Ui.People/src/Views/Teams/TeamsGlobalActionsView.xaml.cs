/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.People.Views.Teams
{
    public partial class TeamsGlobalActionsView : UserControl
    {
        public TeamsGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
