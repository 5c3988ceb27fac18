/*
 * Code-behind for the clubs view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Settings.Views.Club
{
    public partial class ClubsView : UserControl
    {
        public ClubsView()
        {
            InitializeComponent();
        }
    }
}
