/*
 * Code-behind of a user control whose content comes entirely from its XAML; the constructor only
 * loads that markup.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Settings.Views.OutputGroups
{
    public partial class OutputGroupsSettingsGlobalActionsView : UserControl
    {
        public OutputGroupsSettingsGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
