/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.People.Views.Teams
{
    public partial class TeamsView : UserControl
    {
        public TeamsView()
        {
            InitializeComponent();
        }
    }
}
