/*
 * Code-behind of a XAML user control; the constructor just loads the markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Settings.Views.UserInterface
{
    public partial class UserInterfaceSettingView : UserControl
    {
        public UserInterfaceSettingView()
        {
            InitializeComponent();
        }
    }
}
