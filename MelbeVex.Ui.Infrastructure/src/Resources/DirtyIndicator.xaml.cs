/*
 * Code-behind for a XAML user control; its constructor only loads the control's markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Infrastructure.Resources
{
    public partial class DirtyIndicator : UserControl
    {
        public DirtyIndicator()
        {
            InitializeComponent();
        }
    }
}
