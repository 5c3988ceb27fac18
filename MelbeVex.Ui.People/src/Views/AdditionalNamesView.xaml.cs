/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.People.Views
{
    public partial class AdditionalNamesView : UserControl
    {
        public AdditionalNamesView()
        {
            InitializeComponent();
        }
    }
}
