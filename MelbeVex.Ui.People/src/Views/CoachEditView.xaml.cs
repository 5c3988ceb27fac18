/*
 * Code-behind for a WPF user control; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.People.Views
{
    public partial class CoachEditView : UserControl
    {
        public CoachEditView()
        {
            InitializeComponent();
        }
    }
}
