/*
 * Code-behind for an empty global actions view; its constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelbeVex.Ui.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for EmptyGlobalActionsView.xaml
    /// </summary>
    public partial class EmptyGlobalActionsView : UserControl
    {
        public EmptyGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
