/*
 * Code-behind for the output groups settings view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Settings.Views.OutputGroups
{
    public partial class OutputGroupsSettingsView : UserControl
    {
        public OutputGroupsSettingsView()
        {
            InitializeComponent();
        }
    }
}
