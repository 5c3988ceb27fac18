/*
 * Code-behind for the competition tree view; its constructor only loads the control's XAML
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelbeVex.Ui.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for CompetitionTreeView.xaml
    /// </summary>
    public partial class CompetitionTreeView : UserControl
    {
        public CompetitionTreeView()
        {
            InitializeComponent();
        }
    }
}
